using System;
using UnityEngine;


namespace Rentavel
{

	/// <summary>
	/// Transform / GameObject extensions.
	/// </summary>
	public static class GBGameObjectExtension
	{

		/// <summary>
		/// Gets the parent of a gameObject.
		/// 
		/// Note: Unlike transform.parent, it returns null instead of the gameObject if the transform has no parent.
		/// </summary>
		/// <returns>The parent gameObject, null if the gameObject has no parent.</returns>
		/// <param name="value">Value.</param>
		public static GameObject GetParent( this GameObject value )
		{
			if (null == value)
			{
				return null;
			}
			Transform parent = value.transform.parent;
			// Unity's overloaded bool operator also treats a destroyed parent as missing.
			return parent ? parent.gameObject : null;
		}


		/// <summary>
		/// Checks to see if target gameObject is a child (or another generation of child) of targetParent
		/// </summary>
		/// <returns><c>true</c>, if the gameObject if a child (or another generation of chidd) of targetParent, <c>false</c> otherwise.</returns>
		/// <param name="value">Value.</param>
		/// <param name="obj">Object.</param>
		public static bool IsProgeny(this GameObject value, GameObject obj )
		{

			if (null == value)
			{
				return false;
			}

			if (null == obj)
			{
				return false;
			}

			var targetParent = value.transform;

			// The walk starts at obj's parent, so an object is never counted as its own progeny.
			for (var child = obj.transform.parent; null != child; child = child.transform.parent) {
				if (child == targetParent) {
					return true;
				}
			}

			return  false;
		}


		/// <summary>
		/// Checks to see if the two gameObjects are siblings, defined as if they share the same transform.parent.
		/// </summary>
		/// <returns><c>true</c>, if target gameObjects are share the transform.parent transform.parentwise, <c>false</c> otherwise.</returns>
		/// <param name="value">Value.</param>
		/// <param name="obj">Object.</param>
		public static bool IsSibling(this GameObject value, GameObject obj )
		{
			if (null == value)
			{
				return false;
			}

			if (null == obj)
			{
				return false;
			}

			// Two root objects both have a null parent, so any two roots count as siblings.
			return ( value.transform.parent == obj.transform.parent);
		}



		/// <summary>
		/// Checks to see if the parent of the gameObject is found among the ancestors of obj (a missing parent counts as the top of every hierarchy).
		/// </summary>
		/// <returns><c>true</c>, if the parent of the gameObject is an ancestor of obj, <c>false</c> otherwise.</returns>
		/// <param name="value">Value.</param>
		/// <param name="obj">Object.</param>
		public static bool IsImmediateFamily(this GameObject value, GameObject obj )
		{

			if (null == value)
			{
				return false;
			}

			if (null == obj)
			{
				return false;
			}

			// When value has no parent, targetParent is null and the loop below reaches it at the
			// top of every hierarchy, so the result is true.
			var targetParent = value.transform.parent;
			Transform parent = obj.transform.parent;
			while (true) {
				// The null parent check comes after the comparison so that the root-level null can
				// still match targetParent.
				if (parent == targetParent) {
					return true;
				}
				if (null == parent) {
					return false;
				}
				parent = parent.parent;
			}
		}


		/// <summary>
		/// Gets the bounds of a GameObject.  If it has a renderer, the bounds will be returned, otherwise returns New Bounds( Zero, Zero)
		/// </summary>
		/// <returns>The bounds.</returns>
		/// <remarks>Temporary Fix for issue where sprites are not loaded and so bounds has 0 scale.</remarks>
		/// <param name="value">Value.</param>
		public static Bounds GetBounds( this GameObject value )
		{
			if (null == value)
			{
				return new Bounds();
			}

			// The renderer shortcut property is used, so a renderer on this object that is not a
			// SpriteRenderer falls through to the mesh check.
			var spriteRenderer = value.renderer as SpriteRenderer;
			if (spriteRenderer != null) {
				// A sprite that has not been loaded yet would give zero-size bounds, so the
				// resolution selector is initialized first to assign it.
				if (null == spriteRenderer.sprite)
				{
					GBResolutionSelector resolutionSelector = value.GetComponent<GBResolutionSelector>();
					if (null != resolutionSelector)
					{
						resolutionSelector.Initialize();
					}
				}
				return spriteRenderer.bounds;
			}

			var meshFilter = value.GetComponent<MeshFilter>();
			if (null != meshFilter && null != meshFilter.sharedMesh)
			{
				// The renderer's bounds are the mesh's in world space, as sprite bounds are.
				return value.renderer.bounds;
			}

			return new Bounds();
		}
		
		
		
		/// <summary>
		/// Gets the bounds that contain this gameObject and all progeny (nested children gameObjects).
		/// </summary>
		/// <returns>The bounds is IncludingChildren.</returns>
		/// <param name="value">Value.</param>
		public static Bounds GetBoundsIncludingChildren( this GameObject value )
		{

			// No null check is made here, but GetBounds returns empty bounds for null and
			// ProcessChildren ignores a null value.
			Bounds combined = value.GetBounds();

			ProcessChildren( value, 
			                (child) =>
			                {
				Bounds childBounds = child.GetBounds();
				// Empty bounds would otherwise make Encapsulate stretch the result to include the
				// origin.
				if (combined.IsEmpty()) 
				{
					combined = childBounds;
				}
				else if (!childBounds.IsEmpty())
				{
					combined.Encapsulate(childBounds);
				}
			}, true, false );
		
			return combined;
		}

		

		/// <summary>
		/// Force Loading and init of GBResolutionSelector components.
		/// </summary>
		/// <param name="value">Value.</param>
		public static void Preload( this GameObject value )
		{
			if (null == value)
			{
				return;
			}
			
			// Load all Art that was set with back gameObject.SetActiveAndLoadArt
			value.ProcessChildComponents<GBResolutionSelector>( (rs) => { rs.Initialize(); }, true, true);
		}


		/// <summary>
		/// Check whether a component exists on current gameObject and all ancestors up the tree.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="value">Value.</param>
		/// <param name="includeSelf">If false, only parents are processed; defaults to false</param>
		public static bool ComponentExistsInParentHierarchy<T>(this GameObject value, bool includeSelf = false) where T : Component
		{
			if (null == value)
			{
				return false;
			}

			if (includeSelf) {
				if (null != value.GetComponent<T>()) {
					return true;
				}
			}

			// GetParent turns a missing parent into null, which ends the walk at the root.
			for (GameObject parent = value.GetParent(); null != parent; parent = parent.GetParent())
			{
				if (null != parent.GetComponent<T>()) {
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Get the component in the current gameObject and all ancestors up the tree.
		/// </summary>
		/// <returns>The component in parent hierarchy.</returns>
		/// <param name="value">Value.</param>
		/// <param name="includeSelf">If false, only parents are checked; defaults to false</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T GetComponentInParentHierarchy<T>(this GameObject value, bool includeSelf = false) where T : Component
		{

			if (null == value)
			{
				return null;
			}

			if (includeSelf) {
				T myComponent = value.GetComponent<T>();
				if (null != myComponent) {
					return myComponent;	
				}
			}

			for (GameObject parent = value.GetParent(); null != parent; parent = parent.GetParent())
			{
				T parentComponent = parent.GetComponent<T>();
				if (null != parentComponent) {
					return parentComponent;
				}
			}
			
			return null;
		}


		/// <summary>
		/// Deeply searches children of the gameObject for a child by name.
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="value">Value.</param>
		/// <param name="name">Name.</param>
		/// <exception cref="NullReferenceException">If the named child is not found.</exception>
		public static GameObject FindChild(this GameObject value, string name)
		{
			if (null == value) 
			{
				throw new NullReferenceException ();
			}

			if (null == name) 
			{
				throw new NullReferenceException("name string is null.");
			}

			// Transform.Find searches direct children and paths such as "a/b"; a plain name not
			// found there is then looked up among all the deeper progeny.
			Transform childTransform = value.transform.Find(name);

			GameObject childGameObject = (childTransform) ? childTransform.gameObject : null;
			if (null == childGameObject)
			{
				value.ProcessChildren((GameObject child) => { if (child.name == name) childGameObject = child; return null == childGameObject; });
			}

			if (null == childGameObject) 
			{
				// Despite the documented NullReferenceException, a missing child raises a plain
				// System.Exception.
				throw new System.Exception("Child named " + name + " not found in object " + value.DeepName());
			}

			return childGameObject;
		}



		/// <summary>
		/// Get the component of type T in the named child.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="childName">Child name.</param>
		/// <typeparam name="T">The type of component to get .</typeparam>
		/// <exception cref="NullReferenceException">If either the gamgeObject or its selected child does not exist.</exception>
		/// <exception cref="System.Exception">If the selected child does not contain a cocmponent of Type T.</exception>
		public static T GetComponentInChild<T>(this GameObject value, string childName) where T : Component
		{

			if (null == value) 
			{
				throw new System.NullReferenceException();
			}
			
			// FindChild throws if the child is missing, so child is never null after this line.
			GameObject child = value.FindChild( childName );
			
			T component = child.GetComponent< T >();

			if (null == component) 
			{
				throw new System.Exception("Component of type " + typeof(T) + " not found in chid " + child.DeepName());
			}
			return component;
		}



		/// <summary>
		/// Determines whether the gameObject exists within a specified camera's view frustum.
		/// </summary>
		/// <returns>
		/// <c>true</c> if gameObject exists within a specified camera's view frustum;<c>false</c> otherwise.
		/// </returns>
		/// <param name="value">Value.</param>
		/// <param name="camera">camera to test against; the main camera if null</param>
		/// <param name="includeChildren">If true the children are also tested and result will be TRUE if gameObject or any of it's chidlren are visible.</param>
		public static bool IsVisibleInCamera( this GameObject value, Camera camera = null, bool includeChildren = false )
		{
			if (null == camera) camera = Camera.main;
			bool result = false;
			// No null check is made on value or camera, so a null value throws here.
			if (null != value.renderer) {
				result = GeometryUtility.TestPlanesAABB (GeometryUtility.CalculateFrustumPlanes(camera), value.renderer.bounds);
			}

			if ( !result && includeChildren)
			{
				// Returning false stops the traversal once any visible object is found. Each child
				// also recurses through its own descendants, and because ProcessChildren already
				// walks every generation, deeper objects get tested more than once.
				Func<GameObject, bool> checkVisible = (child) => {
					result |= child.IsVisibleInCamera( camera, includeChildren );
					return !result;
				};
				value.ProcessChildren( checkVisible );
			}
			return result;
		}


		/// <summary>
		/// Sets the active status if object, Will set all children active if they are not intendep
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="active">If set to <c>true</c> active.</param>
		/// <param name="scope">Scope.</param>
		/// <param name="allowDisableAncestors">If set to <c>true</c> allows ancestors to be disabled.</param>
		public static void ForceSetActive(this GameObject value, bool active = true, GBActiveScopeFlags scope = GBActiveScopeFlags.Self, bool allowDisableAncestors = false)
		{
			p_SetActive(value, active, scope, true, allowDisableAncestors);
		}


		/// <summary>
		/// Sets the active status of gameObject.
		/// </summary>
		/// <returns>The active.</returns>
		/// <param name="value">Value.</param>
		/// <param name="active">New Active state.</param>
		/// <param name="scope">Scope.</param>
		/// <param name="allowDisableAncestors">If set to <c>true</c> allows disabled ancestors.</param>
		public static void SetActive(this GameObject value, bool active, GBActiveScopeFlags scope = GBActiveScopeFlags.Self, bool allowDisableAncestors = false)
		{
			p_SetActive(value, active, scope, false, allowDisableAncestors);
		}


		/// <summary>
		/// Sets the active and ensures art is loaded.
		/// </summary>
		/// <param name="value">gameObject.</param>
		/// <param name="active">If set to <c>true</c> active.</param>
		/// <param name="forceActive">If set to <c>true</c> force active.</param>
		static void SetActiveAndLoadArt(this GameObject value, bool active, bool forceActive = false)
		{

			if (null == value)
			{
				return;
			}

			bool previousActive = value.activeSelf;

			if (forceActive)
			{
				// Toggling to the opposite state first makes Unity raise OnEnable or OnDisable
				// even when the state would not otherwise change.
				value.SetActive(!active);
			}
			value.SetActive(active);

			// Load art if needed
			if (active && (active != previousActive)) 
			{
				GBResolutionSelector rs = value.GetComponent<GBResolutionSelector>();
				if (null != rs)
				{
					rs.Initialize();
				}
			}
		}


		/// <summary>
		/// Sets the active and ensures art is loaded.
		/// </summary>
		/// <param name="value">gameObject.</param>
		/// <param name="active">If set to true active.</param>
		/// <param name="allowDisableAncestors">If set to true allow disable ancestors.</param>
		/// <param name="forceActive">If set to true force active.</param>
		static void p_SetActive(this GameObject value, bool active, GBActiveScopeFlags scope, bool forceActive = false, bool allowDisableAncestors = false) 
		{
			if (null == value) 
			{
				return;
			}
			
			// Nested implies Self, Children and Progeny but not Ancestors. All implies every flag.
			bool allFlags = ( scope & GBActiveScopeFlags.All ) == GBActiveScopeFlags.All;
			bool includeNested = allFlags || (scope & GBActiveScopeFlags.Nested) == GBActiveScopeFlags.Nested;
			bool includeSelf = allFlags || includeNested || (scope & GBActiveScopeFlags.Self ) == GBActiveScopeFlags.Self;
			bool includeChildren = allFlags || includeNested || (scope & GBActiveScopeFlags.Children) == GBActiveScopeFlags.Children;
			bool includeProgeny = allFlags || includeNested || (scope & GBActiveScopeFlags.Progeny) == GBActiveScopeFlags.Progeny;
			bool includeAncestors = allFlags || (scope & GBActiveScopeFlags.Ancestors) == GBActiveScopeFlags.Ancestors;


			// Disable Ancestors only if requested
			if (includeAncestors && ( active || allowDisableAncestors ))
			{
				for (GameObject parent = value.GetParent(); null != parent; parent = parent.GetParent())
				{
					// Ancestors never get forceActive, so they are only toggled when their state
					// actually differs.
					SetActiveAndLoadArt(parent, active);

				}
			}
			
			// Self only
			if (includeSelf)
			{
				SetActiveAndLoadArt(value, active, forceActive);
			}


			// Children
			if ( includeChildren || includeProgeny )
			{
				Action<GameObject> enableChild = (child) => {
					SetActiveAndLoadArt(child, active, forceActive);
				};
				// The Action overload is used, so includeParent defaults to false and value itself
				// is not processed again here.
				value.ProcessChildren(enableChild, includeProgeny );  
			}
		}


			
		/// <summary>
		/// Gets the name of the describes the complete hierarchy of this gameObject.  e.g. "root/parent/child".
		/// </summary>
		/// <returns>The name describing the complete gameObject hierarchy.</returns>
		/// <param name="value">Value.</param>
		public static string DeepName(this GameObject value)
		{
			string name = string.Empty;
			// Walks from the object up to the root and prepends each name, giving
			// "root/parent/child". A null value gives an empty string.
			for (Transform t = ( value ) ? value.transform : null; null != t; t = t.parent) 
			{
				if (name.Length == 0) 
				{
					name = t.gameObject.name;
				} 
				else 
				{
					name = t.gameObject.name + '/' + name;
				}
			}
			return name;
		}



		/// <summary>
		/// Perform an action to all of a gameObject's children 
		/// </summary>
		public static void ProcessChildren( this GameObject value, Func<GameObject, bool> processor, bool includeAllGenerations = true)
		{
			// The processor returns false to stop the whole walk early, including at deeper
			// generations.
			p_ProcessChildrenInteruptable( value, processor, includeAllGenerations);
		}


		/// <summary>
		/// Perform an action on all or a gameObject's children, or the gameObject itself.
		/// </summary>
		/// <param name="value">GameObject to process.</param>
		/// <param name="processor">lambda expression to perform on each gameObject.</param>
		/// <param name="includeAllGenerations">Set to true to descend all generations of children (recursively), default to true.</param>
		/// <param name="includeParent">If set to <c>true</c>, include this instance in processing, defaults to false.</param>
		public static void ProcessChildren( this GameObject value, Action<GameObject> processor, bool includeAllGenerations = true, bool includeParent = false)
		{
			_ProcessAllChildren( value, processor, includeAllGenerations, includeParent);
		}

		
		/// <summary>
		/// Perform any action to all of a gameObject's children
		/// 
		/// e.g. swap in all children GBCharacterSwapper with a particular skin
		/// gmeObject.ProcessChildComponenets<GBCharacterSwapper>( (swapper) => { swap.ChangeSkin("tattoo" } );
		/// </summary>
		/// <param name="processor">lambda expression to perform on each gameObject.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void ProcessChildComponents<T>( this GameObject value, Func<T, bool> processor, bool includeAllGenerations = true  ) where T: Component 
		{
			ProcessChildren( value, 
			                (GameObject gameObject) => {
				T[] components = gameObject.GetComponents<T>();
				for (int i = 0; i < components.Length; ++i) {
					// A false result on any component stops processing of the remaining components
					// and objects.
					if (!processor.Invoke(components[i])) {
						return false;
					}
				}
				return true;
			}, includeAllGenerations );	                    
		}


		/// <summary>
		/// Perform any action to all of a gameObject's children
		/// 
		/// e.g. swap in all children GBCharacterSwapper with a particular skin
		/// gmeObject.ProcessChildComponenets<GBCharacterSwapper>( (swapper) => { swap.ChangeSkin("tattoo" } );
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="processor">lambda expression to perform on each gameObject.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void ProcessChildComponents<T>( this GameObject value, Action<T> processor, bool includeAllGenerations = true, bool includeParent = false ) where T: Component 
		{
			
			ProcessChildren( value, 
			                (GameObject gameObject) => {
				T[] components = gameObject.GetComponents<T>();
				
				for (int i = 0; i < components.Length; ++i) {
					processor.Invoke( components[i] );
				}
			}, includeAllGenerations, includeParent );
		}






		/// <summary>
		/// Perform an action to all of a gameObject's children or the gameObject itself.
		/// </summary>
		/// <remarks>
		/// Watch out for infinite loops if you do anything that causes an object to be added as a child during here.
		/// Ex. If you instantiate an object inside here, make sure the object's parent has not yet been set.  If you set the parent of an object inside here, then you could loop forever because the container is a child of itself.
		/// 
		/// Note: includeParent means "included the passed in gameObject via processing"
		/// </remarks>
		static bool _ProcessAllChildren( GameObject value, Action<GameObject> processor, bool includeAllGenerations, bool includeParent = false )
		{
			if (null == value)
			{
				return false;
			}

			if (includeParent)
			{
				processor.Invoke( value );	
			}

			// childCount is read on every pass, so children added during processing are also
			// visited.
			for (int i = 0; i < value.transform.childCount; ++i) {
				Transform child = value.transform.GetChild (i);
				if (null != child.gameObject) {
					// Each child is processed before its descendants (pre-order).
					processor( child.gameObject );
					if (includeAllGenerations) 
					{
						_ProcessAllChildren (child.gameObject, processor, includeAllGenerations, false);
					}
				}
			}
			
			return true;
		}



		/// <summary>
		/// walk heirarchy and Process children
		/// </summary>
		static bool p_ProcessChildrenInteruptable( GameObject value, Func<GameObject, bool> processor, bool includeAllGenerations )
		{

			if (null == value)
			{
				return false;
			}
			
			for (int i = 0; i < value.transform.childCount; ++i) {
				Transform child = value.transform.GetChild (i);
				if (null != child.gameObject) {
					
					if (!processor.Invoke( child.gameObject )) 
					{
						return false;
					}

					// A false result from any descendant propagates up and stops the siblings at
					// every level.
					if (includeAllGenerations && !p_ProcessChildrenInteruptable (child.gameObject, processor, includeAllGenerations))
					{
						return false;
					}
				}
			}
			
			return true;
		}

	}
}
