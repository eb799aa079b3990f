/*
 * Base class giving each component type T one shared Instance. The getter finds it lazily by
 * scanning the scene for T and caches it in a static field per T. When none is found it creates
 * one only if T implements IGBAutoCreateSingleton; otherwise, and when several exist, it throws.
 */
using UnityEngine;
using System;

namespace Rentavel {
/**
	Thread-safe Singleton.
*/
public class GBSingletonMonoBehaviour<T> : GBMonoBehaviour where T : GBMonoBehaviour
{   
    private static T instance;
    private static object syncRoot = new System.Object();

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Reset()
	{
		if( EnforceOnePerGameScene() ) return;
	}

	public virtual void OnApplicationQuit () {}
	
    public static T Instance
	{
		get
		{
	         // T derives from a Unity object, so a destroyed instance also compares as null here
	         // and is looked up again.
	         if (instance == null)
		     {
	             lock (syncRoot)
		         {
	                 // Checked again under the lock, so a caller that was waiting does not repeat
	                 // the search.
	                 if (instance == null) 
					 {
	             		var instances = FindObjectsOfType<T>();
						
						if( instances.Length == 0 )
						{
							if( typeof(T).GetInterfaces().Contains( typeof(IGBAutoCreateSingleton) ) )
							{
								GameObject go = new GameObject();
								instance = go.AddComponent<T>();
								
								// The name, hide flags and survival across scene loads come from
								// the new component's IGBAutoCreateSingleton methods.
								go.name = (instance as IGBAutoCreateSingleton).SingletonName();
								go.hideFlags = (instance as IGBAutoCreateSingleton).SingletonHideFlags();
								if( (instance as IGBAutoCreateSingleton).DontDestroyOnLoad() ) DontDestroyOnLoad(go);
							}
							else
							{
	                   			throw new System.Exception( typeof(T)+" not found!  Add one to the scene."  );
							}
	                     }
						else if (instances.Length > 1)
						{
	                    	 throw new System.Exception( "Multiple "+typeof(T)+" objects found!  There must only be one in the scene. Found="+instances.Length );
						}
						else
						{
							instance = instances[0];
						}
					}
				}
			}
					
 			return instance;
		}
	 }
} // class
} // namespace
