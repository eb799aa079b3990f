/*
 * Holds editor grid and guide settings for placing 2D objects. The snap helpers align a position
 * to grid lines that run through this object's own position, or pull it onto a nearby guide line.
 * Neither snap method moves anything; each returns the adjusted position. A guide stores either a
 * fixed coordinate or a percentage of half the content size from GBResolutionSettings, and its
 * handle property converts between the two.
 */
using Rentavel;
using UnityEngine;
using System;
using System.Diagnostics;

namespace Rentavel
{
	[Serializable][ExecuteInEditMode]
	public class GBGrid2D : MonoBehaviour
	{
		[Serializable]
		public class Guide
		{
			public enum GuideType
			{	
				Vertical = 0,
				Horizontal = 1,
			}
			
			public float value;
			public GuideType type;
			public bool isPercentage;
			private Vector3 _handle = new Vector3();
			/// <summary>
			/// Reading resyncs the handle's guide axis (x for vertical, y for horizontal) from the
			/// stored value; writing stores the whole vector and writes that axis back through
			/// SetLocation.
			/// </summary>
			public Vector3 handle
			{
				get
				{
					switch(type)
					{
						case GuideType.Vertical:
							if(_handle.x != GetLocation()) _handle.x = GetLocation();
							break;
						case GuideType.Horizontal:
							if(_handle.y != GetLocation()) _handle.y = GetLocation();
							break;
					}
					return _handle;
				}
				set
				{
					_handle = value;
					switch(type)
					{
						case GuideType.Vertical:
							SetLocation(_handle.x);
							break;
						case GuideType.Horizontal:
							SetLocation(_handle.y);
							break;
					}
				}
			}
			
			public float GetLocation()
			{
				if(isPercentage)
					return p_PercentageToLocation(value);
				return value;
			}
			
			public void SetLocation(float location)
			{
				if(isPercentage)
					value = p_LocationToPercentage(location);
				else
					value = location;
			}
			
			private float p_PercentageToLocation(float percentage)
			{
				if(type == GuideType.Horizontal)
				{
					// Percent of half the content height: ContentHeightUnits 20 and 50 give 10 *
					// 0.5 = 5, and p_LocationToPercentage maps 5 back to 50.
					return GBResolutionSettings.Instance.ContentHeightUnits/2f * (percentage * 0.01f);
				}
				else
				{
					return GBResolutionSettings.Instance.ContentWidthUnits/2f * (percentage * 0.01f);
				}
			}
			
			private float p_LocationToPercentage(float location)
			{
				if(type == GuideType.Horizontal)
				{
					return (location/(GBResolutionSettings.Instance.ContentHeightUnits/2f)) * 100;
				}
				else
				{
					return (location/(GBResolutionSettings.Instance.ContentWidthUnits/2f)) * 100;
				}
			}
		}		
		
		// Guide properties
		public bool showGuideHandles;
		public bool snapTopLeft;

		// Grid properties
		public int cellWidth = 10;
		public int cellHeight = 10;
		public int gridWidth = 1000;
		public int gridHeight = 1000;
		public Color gridColor = new Color(0f, 1f, 0f, 0.25f);
		public bool showGrid = true;
		public bool snapToGrid = true;
		public bool lockGridLocation = true;
		
		// Guide properties
		public Guide[] guides = new Guide[0];
		public Color guideColor = new Color(1f, 0f, 0f, 0.75f);
		public bool showGuides = true;
		public bool snapToGuides = true;
		public bool cropGuideToGrid = true;
		/// <summary>
		/// World-unit distance within which SnapToGuide pulls a coordinate onto a guide.
		/// </summary>
		private float guideTolerance = 10f;
		
		// Misc
		public bool global = true;
		public bool autohide = true;
		
		[Conditional("UNITY_EDITOR")]
		void Reset()
		{
			// Unity leaves objects tagged EditorOnly out of player builds.
			tag = "EditorOnly";
		}
		
		[Conditional("UNITY_EDITOR")]
		void OnEnable()
		{
		} 
		
		[Conditional("UNITY_EDITOR")]
		void OnDisable()
		{
		} 
		
		private Vector3 GetTopLeft(GameObject obj)
		{
			Bounds extents = obj.GetBounds();
			Vector3 position = obj.transform.position;
			position.x -= extents.extents.x;
			position.y += extents.extents.y;
			return position;
		}
		
		void Update()
		{
		}
		
		public Vector3 ScreenToWorld(Vector2 screenPos)
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPos);
			// Walks -origin.z along the ray; for a camera looking straight down +z this lands on
			// the z = 0 plane.
			return ray.GetPoint(-ray.origin.z);
		}
		
		/// <summary>
		/// The parameters hide the gridWidth and gridHeight fields, so the caller chooses the cell
		/// size.
		/// </summary>
		public Vector3 SnapToGrid(Vector3 position, float gridWidth, float gridHeight)
		{
			Vector3 p = transform.position;
			
			float x = p.x%gridWidth;
			float xa = gridWidth - x;
			// xs is the grid origin's offset within a cell, possibly shifted by one cell width,
			// which keeps it congruent to the origin.
			float xs = x < xa ? x : -xa;
			
			float y = p.y%gridHeight;
			float ya = gridHeight - y;
			float ys = y < ya ? y : -ya;
			
			Vector3 result = position;
			float px = result.x - xs;
			float py = result.y - ys;
			
			float xx = px%gridWidth;
			// C# % keeps the dividend's sign, so negatives are moved into [0, width) before the
			// nearer line is picked; a tie rounds up.
			if(xx < 0) xx += gridWidth;
			float xxa = gridWidth - xx;
			float xxs = xx < xxa ? xx : -xxa;
			
			float yy = py%gridHeight;
			if(yy < 0) yy += gridHeight;
			float yya = gridHeight - yy;
			float yys = yy < yya ? yy : -yya;
			

			result.x -= xxs;
			result.y -= yys;
			// Origin x 3, width 10, position x 14: xs = 3, px = 11, xxs = 1, result 13, which is
			// the line at 3 + 10.
			return result;
		}
		
		public Vector3 SnapToGuide(Vector3 position, Guide guide)
		{
			Vector3 result = position;
			if(guide.type == Guide.GuideType.Horizontal)
			{
				float distance = result.y - guide.GetLocation();
				// Only distances strictly inside (-tolerance, tolerance) snap: guide 5 and y 12
				// give 7, so y becomes 5, while y 16 gives 11 and stays.
				if(distance < 0 && distance > -guideTolerance)
				{
					result.y -= distance;
				}
				else if(distance > 0 && distance < guideTolerance)
				{
					result.y -= distance;
				}
			}
			else if(guide.type == Guide.GuideType.Vertical)
			{
				float distance = result.x - guide.GetLocation();
				if(distance < 0 && distance > -guideTolerance)
				{
					result.x -= distance;
				}
				else if(distance > 0 && distance < guideTolerance)
				{
					result.x -= distance;
				}
			}
			return result;
		}
		
		void OnDrawGizmos()
		{
		}
		
		bool EditorSelectionContainsGrid()
		{
			return false;
		}
		
		public bool IsHidden()
		{
			// EditorSelectionContainsGrid always returns false here, so this result equals
			// autohide.
			return autohide && !EditorSelectionContainsGrid();
		}
	}
}
