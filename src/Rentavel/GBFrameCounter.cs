/*
 * Counts frames in a singleton that is created automatically as _FrameCounter and kept across
 * scene loads.
 */
using UnityEngine;

namespace Rentavel {
public sealed class GBFrameCounter : GBSingletonMonoBehaviour<GBFrameCounter>, IGBAutoCreateSingleton
{
	//------------------
	// STATE
	//------------------
	
	[SerializeField]
	private int _frame;
	
	public int Frame {
		get { return _frame; } 
		private set { _frame = value; }
	}
		
	//------------------
	// MONO
	//------------------
	
	void LateUpdate() {
		// Incremented in LateUpdate, so every Update within one frame reads the same value.
		Frame += 1;
	}
	
	//------------------
	// IGBSINGLETON
	//------------------
	
	public string SingletonName() {
		return "_FrameCounter";
	}
	
	public HideFlags SingletonHideFlags() {
		return HideFlags.None;
	}
	
	public bool DontDestroyOnLoad() {
		return true;
	}
}
}
