using Rentavel;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Class that works in concert with GBMessageSender, both allow to send messages from one
	/// game object to another without them having a directreference. Useful for Resolution
	/// Independent solutions where you might have prefabs with onscreen buttons that you don't
	/// want to be instantiating within awake or start because of timing issues.  It's also useful
	/// for relaying messages such as OnCollision or animation events.
	/// 
	/// Just make sure you put a GBMessageSender on the child object who is receiving events from the
	/// OnCollisionXXX or wherever you wish to send as Unity won't let you receive collision messages
	/// from a child object.
	/// </summary>
	public class GBMessageReceiver : GBMonoBehaviour
	{
		/// <summary>
		/// Every method is a no-op by default, so a subclass overrides only what it needs. The
		/// sender passes its own GameObject, letting one receiver tell several senders apart.
		/// </summary>
		public virtual void ReceiveMouseDown(GameObject sender) {}
		public virtual void ReceiveMouseDrag(GameObject sender) {}
		public virtual void ReceiveMouseEnter(GameObject sender) {}
		public virtual void ReceiveMouseExit(GameObject sender) {}
		public virtual void ReceiveMouseOver(GameObject sender) {}
		public virtual void ReceiveMouseUp(GameObject sender) {}
		public virtual void ReceiveMouseUpAsButton(GameObject sender) {}
		
		/// <summary>
		/// Collision and trigger data reach here unchanged from the sender's own callback.
		/// </summary>
		public virtual void ReceiveCollisionEnter2D(Collision2D collision, GameObject sender) {}
		public virtual void ReceiveCollisionExit2D(Collision2D collision, GameObject sender) {}
		public virtual void ReceiveCollisionStay2D(Collision2D collision, GameObject sender) {}
		public virtual void ReceiveTriggerEnter2D(Collider2D collider, GameObject sender) {}
		public virtual void ReceiveTriggerExit2D(Collider2D collider, GameObject sender) {}
		public virtual void ReceiveTriggerStay2D(Collider2D collider, GameObject sender) {}
		
		/// <summary>
		/// The message is the string argument of the animation event that called
		/// gbAnimationCallback on the sender.
		/// </summary>
		public virtual void ReceiveAnimationEvent(string message, GameObject sender) {}
	}
}
