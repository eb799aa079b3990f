/*
 * Keeps one lazily created object per type inside a lazily created shared instance. Get builds a
 * missing type with its parameterless constructor and returns the stored object on every later
 * call.
 */
using System;
using System.Collections.Generic;

namespace Rentavel
{
	public sealed class GBGlobals
	{
		private static volatile GBGlobals instance;
		private Dictionary<Type, Object> singletons = new Dictionary<Type, Object>();
		
		private GBGlobals() {}
		
		private static object syncRoot = new object();
		
		public T Get< T >() {
			Object t;
			if( singletons.TryGetValue( typeof(T), out t ) ) {
				return (T) t;
			}
			
			t = Activator.CreateInstance<T>();
			singletons.Add( typeof(T), t );
			
			return (T) t;
		}
		
		public static GBGlobals Instance 
		{
			get 
			{
				if (instance == null) 
				{
					lock (syncRoot) 
					{
						if (instance == null) 
							instance = new GBGlobals();
					}
				}
				
				return instance;
			}
		}
	}
}
