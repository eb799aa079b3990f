/*
 * Tracks pool state only through the GameObject's own active flag: an inactive object is
 * available, an active one is checked out.
 */
using UnityEngine;

namespace Rentavel {
	public class GBGenericPooledItem : GBMonoBehaviour, IGBPooledItem {

		public void CheckoutFromPool () 
		{
			gameObject.SetActive(true);
		}
		
		public void ReturnToPool () 
		{
			gameObject.SetActive(false);
		}
		
		public bool IsPooled () 
		{		
			return !gameObject.activeSelf;
		}
	}
}
