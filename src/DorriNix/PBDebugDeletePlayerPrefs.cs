/*
 * In debug builds only, the linked button's Triggered event deletes all PlayerPrefs; the handler
 * is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System;

namespace DorriNix
{
	public class PBDebugDeletePlayerPrefs : MonoBehaviour
	{
		public PBButton trigger;

		public PBDebugDeletePlayerPrefs() {}

		void Start()
		{
			if(Debug.isDebugBuild)
			{
				trigger.Triggered += DoIt;
			}
		}

		void OnDestroy()
		{
			if(Debug.isDebugBuild)
			{
				trigger.Triggered -= DoIt;
			}
		}

		void DoIt(object sender, EventArgs args)
		{
			if(Debug.isDebugBuild)
			{
				PlayerPrefs.DeleteAll();
			}
		}
	}
}
