using Rentavel;
using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A MonoBehaviour singleton that acts as the master coroutine controller.  You can start coroutines using the
	/// MasterCoroutineController to handle coroutines a little differently.  In particular, you can create custom
	/// <see cref="GBCustomYieldInstructionProcessor"/> so that your coroutine acts a little differently than it normally
	/// would (see the aforementioned class' documentation for an example.)
	/// </summary>
	public sealed class GBMasterCoroutineController : MonoBehaviour, IGBAutoCreateSingleton, IGBCoroutineController
	{
		/// <summary>
		/// Created in Awake and never reassigned. Every public method forwards to it.
		/// </summary>
		public GBCoroutineControllerNative CoroutineController { get; private set; }

		private static GBMasterCoroutineController instance;
		private static object syncRoot = new object();
		
		/// <summary>
		/// Static instance accessor for this factory.  Automatically creates the instance if it is null.  Uses double
		/// null checks to avoid thread lockouts.
		/// </summary>
		public static GBMasterCoroutineController Instance
		{
			// Checks the cached instance first, then searches the scene, then creates a new
			// object. More than one in the scene throws. FindObjectsOfType skips inactive objects,
			// so one on an inactive GameObject is ignored and another is created.
			get
			{
				if (instance == null)
		        {
		            lock (syncRoot)
		            {
		                if (instance == null)
		                {
							GBMasterCoroutineController[] instances = GameObject.FindObjectsOfType<GBMasterCoroutineController>();
							
							// Create a new GameObject and attach to it if there's nothing in the scene.
							if(instances.Length == 0)
							{
								GameObject obj = new GameObject();
                				// AddComponent runs Awake before returning, so CoroutineController
                				// already exists when Instance returns.
                				instance = obj.AddComponent<GBMasterCoroutineController>();
								obj.name = instance.SingletonName();
								obj.hideFlags = instance.SingletonHideFlags();
							}
							else
							{
								// If there is more than one, there's a problem
								if(instances.Length > 1)
								{
									throw new Exception("Multiple " + typeof(GBMasterCoroutineController) + 
										" objects found!  There must only be one in the scene. Found=" + instances.Length);
								}
								
								instance = instances[0];
							}
		                }
		            }
				}
				
				return instance;
			}
		}
		
		/// <summary>
		/// Creates the underlying coroutine controller.
		/// </summary>
		void Awake()
		{
			// Must exist before OnEnable, which Unity calls after Awake and which uses it straight
			// away.
			CoroutineController = new GBCoroutineControllerNative(this, null, SingletonName());
		}
		
		void OnEnable()
		{
			CoroutineController.OnEnable();
		}
		
		void OnDisable()
		{
			CoroutineController.OnDisable();
		}
		
		public GBCoroutine StartCoroutine( GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update)
		{
			return CoroutineController.StartCoroutine(coroutine, startCycle);
		}
		
		public void StopAllGBCoroutines()
		{
			CoroutineController.StopAllGBCoroutines();
		}
		
		public void PauseAllGBCoroutines()
		{
			CoroutineController.PauseAllGBCoroutines();
		}
		
		public void ResumeAllGBCoroutines()
		{
			CoroutineController.ResumeAllGBCoroutines();
		}
		
		public void SetCoroutineControllerLink(GameObject obj)
		{
			CoroutineController.SetCoroutineControllerLink(obj);
		}
		
		public void AddYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			CoroutineController.AddYieldInstructionProcessor(processor);
		}
		
		public void RemoveYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			CoroutineController.RemoveYieldInstructionProcessor(processor);
		}
		
		public int ControllerID()
		{
			return CoroutineController.ControllerID();
		}
		
		public string ControllerTag()
		{
			return CoroutineController.ControllerTag();
		}
	
		#region IGBAutoCreateSingleton implementation
		public string SingletonName()
		{
			return "_MasterCoroutineController";
		}
		
		public HideFlags SingletonHideFlags()
		{
			return HideFlags.None;
		}
		
		/// <summary>
		/// The getter never marks its object DontDestroyOnLoad, so it is destroyed with the scene.
		/// Unity's overloaded == then treats instance as null, and the next access finds or creates
		/// another.
		/// </summary>
		public bool DontDestroyOnLoad()
		{
			return false;
		}
		#endregion
	}
}
