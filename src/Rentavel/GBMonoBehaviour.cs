using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Base of the studio's components. GB coroutines run on a controller of the component's own: a
	/// child of the master controller, linked to this object so that they pause while it is
	/// inactive. It also holds the editor checks that the Reset() methods call.
	/// </summary>
	public class GBMonoBehaviour : MonoBehaviour, IGBCoroutineController
	{
		private GBMasterCoroutineController _master;
		private GBCoroutineControllerChild _controller;

		#region Coroutine controller
		/// <summary>
		/// Made on first use. The master is destroyed with its scene, so a component that outlives
		/// the scene gets a new controller on the next scene's master.
		/// </summary>
		private GBCoroutineControllerChild Controller
		{
			get
			{
				if( _controller == null || _master == null )
				{
					_master = GBMasterCoroutineController.Instance;
					_controller = new GBCoroutineControllerChild( _master, gameObject, GetType().Name );
				}
				return _controller;
			}
		}

		public GBCoroutine StartCoroutine( GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update )
		{
			return Controller.StartCoroutine( coroutine, startCycle );
		}

		public void StopAllGBCoroutines() { Controller.StopAllGBCoroutines(); }
		public void PauseAllGBCoroutines() { Controller.PauseAllGBCoroutines(); }
		public void ResumeAllGBCoroutines() { Controller.ResumeAllGBCoroutines(); }
		public void SetCoroutineControllerLink( GameObject obj ) { Controller.SetCoroutineControllerLink( obj ); }
		public void AddYieldInstructionProcessor( GBCustomYieldInstructionProcessor processor ) { Controller.AddYieldInstructionProcessor( processor ); }
		public void RemoveYieldInstructionProcessor( GBCustomYieldInstructionProcessor processor ) { Controller.RemoveYieldInstructionProcessor( processor ); }
		public int ControllerID() { return Controller.ControllerID(); }
		public string ControllerTag() { return Controller.ControllerTag(); }
		#endregion

		#region Editor checks
		/// <summary>
		/// The checks log the problem and return true when the rule is broken, so Reset() can stop.
		/// </summary>
		public bool EnforceOnePerGameObject()
		{
			int count = 0;
			foreach( Component c in GetComponents<Component>() )
			{
				if( c.GetType() == GetType() ) count++;
			}
			return p_Violation( count > 1, "Only one " + GetType().Name + " is allowed on " + gameObject.DeepName() );
		}

		public bool EnforceOnePerGameScene()
		{
			return p_Violation( FindObjectsOfType( GetType() ).Length > 1, "Only one " + GetType().Name + " is allowed in the scene" );
		}

		public bool EnforceOnePerGameScene<T>() where T : Component
		{
			return p_Violation( FindObjectsOfType<T>().Length > 1, "Only one " + typeof(T).Name + " is allowed in the scene" );
		}

		public bool EnforceRequiredComponent<T>() where T : Component
		{
			return p_Violation( GetComponent<T>() == null, GetType().Name + " needs a " + typeof(T).Name + " on " + gameObject.DeepName() );
		}

		public bool EnforceRequiredComponentInScene<T>() where T : Component
		{
			return p_Violation( FindObjectOfType<T>() == null, GetType().Name + " needs a " + typeof(T).Name + " in the scene" );
		}

		private bool p_Violation( bool broken, string message )
		{
			if( broken ) Debug.LogError( message, this );
			return broken;
		}
		#endregion
	}
}
