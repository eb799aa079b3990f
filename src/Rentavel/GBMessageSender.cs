/*
 * Relays mouse, 2D collision and trigger, and animation events from this object to the assigned
 * GBMessageReceiver, passing its own GameObject as the sender. Each group has its own switch, and
 * every relay also needs a receiver; when none is set, the events are dropped.
 */
using Rentavel;
using UnityEngine;

namespace Rentavel
{
	public class GBMessageSender : GBMonoBehaviour
	{
		public GBMessageReceiver receiver;
		public bool SendMouse = true;
		public bool SendPhysics2D = true;
		public bool sendAnimation;
		
		void OnMouseDown()
		{
			if(SendMouse && receiver != null)
				receiver.ReceiveMouseDown(this.gameObject);
		}
	
		void OnMouseDrag()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseDrag(this.gameObject);
		}
		
		void OnMouseEnter()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseEnter(this.gameObject);
		}
		
		void OnMouseExit()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseExit(this.gameObject);
		}
		
		/// <summary>
		/// Unity sends OnMouseOver every frame the pointer stays over the collider, so the receiver
		/// is called every frame too; OnMouseDrag behaves the same way while dragging.
		/// </summary>
		void OnMouseOver()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseOver(this.gameObject);
		}
		
		void OnMouseUp()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseUp(this.gameObject);
		}
		
		void OnMouseUpAsButton()
		{
			if(SendMouse && receiver != null)			
				receiver.ReceiveMouseUpAsButton(this.gameObject);
		}
		
		void OnCollisionEnter2D(Collision2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveCollisionEnter2D(c, this.gameObject);
		}
		
		void OnCollisionExit2D(Collision2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveCollisionExit2D(c, this.gameObject);
		}
		
		/// <summary>
		/// Stay callbacks repeat every physics step for as long as the contact lasts.
		/// </summary>
		void OnCollisionStay2D(Collision2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveCollisionStay2D(c, this.gameObject);
		}
		
		void OnTriggerEnter2D(Collider2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveTriggerEnter2D(c, this.gameObject);
		}
		
		void OnTriggerExit2D(Collider2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveTriggerExit2D(c, this.gameObject);
		}
		
		void OnTriggerStay2D(Collider2D c)
		{
			if(SendPhysics2D && receiver != null)			
				receiver.ReceiveTriggerStay2D(c, this.gameObject);
		}
		
		/// <summary>
		/// This can be named as an animation event's function; its string argument is passed on as
		/// the message.
		/// </summary>
		void gbAnimationCallback(string message)
		{
			if(sendAnimation && receiver != null)
				receiver.ReceiveAnimationEvent(message, this.gameObject);
		}
	}
}
