/*
 * On Awake, replaces the {version} placeholder in the dialog text with the bundle version from
 * GBAppVersionNumber.
 */
using System;
using UnityEngine;
using Rentavel;
using TMPro;

namespace Rentavel
{
	public class PBAboutDialog : GBMonoBehaviour
	{
		public TextMeshPro text;

		public PBAboutDialog() {}

		public void Awake()
		{
			text.text = text.text.Replace("{version}", GBAppVersionNumber.Load().bundleVersion);
		}
	}
}
