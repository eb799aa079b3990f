/*
 * Reuses child objects: all are deactivated on enable, and GetFromPool activates and returns the
 * first inactive one, or null when every child is active.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Rentavel {
	
public class GBGameObjectPool : GBMonoBehaviour {
	
	private List<GameObject> _pool = new List<GameObject>();
	
	/// <summary>
	/// Deactivating an object returns it, and re-enabling the pool deactivates all of them.
	/// </summary>
	void OnEnable() {
		_pool.Clear();
		gameObject.ProcessChildren((GameObject child) => {
			_pool.Add(child);
			child.SetActive(false);
		});
	}
	
	public GameObject GetFromPool() {
		foreach (GameObject child in _pool) {
			if (child.activeSelf == false) {
				child.SetActive(true);
				return child;
			}
		}
		
		return null;
	}
	
	void Reset() {
		if (this.EnforceOnePerGameObject()) { return; }
	}
}
}
