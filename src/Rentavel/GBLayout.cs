/*
 * Scales an object to the screen once, then moves it back to its original center and onto screen
 * edges. At play start, Awake picks default targets and caches hinge joints, and Start runs
 * Layout, which does Resize and then DoLayout a single time. Resize scales the target transform
 * from the GBAspectSelector's screen bounds and content units, and records the bounds before and
 * after along with the per-axis factors. DoLayout uses those bounds for centering and anchoring,
 * and uses the factors to move hinge joint anchors.
 */
using Rentavel;
using System.Diagnostics;
using UnityEngine;

namespace Rentavel
{
	[ExecuteInEditMode]
	public class GBLayout : GBMonoBehaviour
	{	
		public enum VerticalAnchor
		{
			Top,
			Bottom,
			None
		}
	
		public enum HorizontalAnchor
		{
			Left,
			Right,
			None
		}
		
		public enum ResizeMode
		{
			Fit,
			Proportional,
			Stretch
		}
		
		/// <summary>
		/// Which vertical edge to anchor to
		/// </summary>
		public VerticalAnchor anchorVertical = VerticalAnchor.None;
		/// <summary>
		/// Which horizontal edge to anchor to
		/// </summary>
		public HorizontalAnchor anchorHorizontal = HorizontalAnchor.None;
		
		public bool resizeByWidth;
		public bool resizeByHeight;
		public ResizeMode resizeMode;
		
		// Layout resize related
		public GameObject calculationTarget;
		public Transform target;
		private Bounds originalBounds;
		private Bounds resizedBounds;
		public bool calculateChildren = true;
		private float resizeWidthScale = 1f;
		private float resizeHeightScale = 1f;
		
		// Modules
		public bool adjustPhysics2D;
		public bool adjustSpawnPointPools;
		private HingeJoint2D[] hingeJoints2D;
		
		private bool didLayout;
		
		void Awake()
		{
			// Awake and Start also run in edit mode; returning here leaves the scene unchanged
			// while it is being edited.
			if(Application.isEditor && !Application.isPlaying) return;

			// Find our calculation target
			if(calculationTarget == null)
				calculationTarget = gameObject;
				
			// Find our transform target
			if(target == null)
				target = transform;
				
			// Joints are gathered, inactive children included, only if the option is on at Awake;
			// p_TranslatePhysics2D checks the same flag before it uses the array.
			if(adjustPhysics2D)
				hingeJoints2D = gameObject.GetComponentsInChildren<HingeJoint2D>(true);
		}
		
		void Start()
		{
			if(Application.isEditor && !Application.isPlaying) return;
			
			Layout();
		}
		
		public void Layout()
		{			
			if(!didLayout)
			{
				// The flag is set before the work so later calls do nothing; Resize multiplies the
				// current scale and would compound if repeated.
				didLayout = true;
				
				Resize();
				DoLayout();
			}
		}
		
		private Bounds GetBounds()
		{
			Bounds bounds;
			if(calculateChildren)
				bounds = calculationTarget.GetBoundsIncludingChildren();
			else
				bounds = calculationTarget.GetBounds();
				
			return bounds;
		}
		
		private void Resize()
		{
			originalBounds = GetBounds();
			
			if(resizeByWidth || resizeByHeight)
			{

				GBAspectSelector adj = FindObjectOfType(typeof(GBAspectSelector)) as GBAspectSelector;
				
				Bounds ownerExtents = originalBounds;
				Bounds screenExtents = adj.GetScreenBounds();
				
				if(resizeMode == ResizeMode.Fit)
				{
					float differenceWidth = ownerExtents.size.x - screenExtents.size.x;
					float differenceHeight = ownerExtents.size.y - screenExtents.size.y;
				
					float difference, ownerSize;
					if(resizeByWidth && resizeByHeight)
					{
						// The larger absolute overflow picks the axis: owner 30x12 on a 20x10
						// screen gives 10 versus 2, so width sets the scale (30-10)/30.
						difference = differenceWidth > differenceHeight ? differenceWidth : differenceHeight;
						ownerSize = differenceWidth > differenceHeight ? ownerExtents.size.x : ownerExtents.size.y;
					}
					else if(resizeByWidth)
					{
						difference = differenceWidth;
						ownerSize = ownerExtents.size.x;
					}
					else
					{
						difference = differenceHeight;
						ownerSize = ownerExtents.size.y;
					}
					
					// Fit only shrinks; when nothing overflows, the scale and the stored factors
					// stay at 1.
					if(!Mathf.Approximately(difference, 0f) && difference > 0)
					{
						float scale = (ownerSize - difference)/ownerSize;
						target.localScale *= scale;
						resizeWidthScale = scale;
						resizeHeightScale = scale;
						
						p_ScaleSpawnPools(resizeWidthScale, resizeHeightScale);
					}
				}
				else
				{
					// Each factor is screen size over content size in units; a 20x10 screen with
					// 16x12 content gives 1.25 and about 0.833.
					float wFactor = screenExtents.size.x / adj.ContentWidthUnits;
					float hFactor = screenExtents.size.y / adj.ContentHeightUnits;
				
					if(resizeByWidth && resizeByHeight)
					{
						if(resizeMode == ResizeMode.Proportional)
						{
							// Proportional uses the smaller factor on both axes (0.833 in that
							// example); Stretch keeps the two apart.
							float proportionalFactor = wFactor < hFactor ? wFactor : hFactor;
							wFactor = proportionalFactor;
							hFactor = proportionalFactor;
						}
					}
					else if(resizeByWidth)
					{
						// With one axis chosen, both modes copy that axis's factor to the other,
						// which keeps the aspect.
						hFactor = wFactor;
					}
					else
					{
						wFactor = hFactor;
					}
					
					Vector3 scale = target.localScale;
					scale.x *= wFactor;
					scale.y *= hFactor;
					target.localScale = scale;
					resizeWidthScale = wFactor;
					resizeHeightScale = hFactor;
						
					p_ScaleSpawnPools(resizeWidthScale, resizeHeightScale);
				}
			}
			
			// Taken after scaling so that DoLayout can compare it with originalBounds.
			resizedBounds = GetBounds();
		}
		
		private void DoLayout()
		{
			GBAspectSelector adj = FindObjectOfType(typeof(GBAspectSelector)) as GBAspectSelector;
			
			// Getting object x and y extents for adjusting to screen position
			Vector3 objectBoundsExtents = (new Bounds(originalBounds.center, originalBounds.size)).Shrink(resizedBounds).extents;
			
			// Adjust for difference between object actual center and screen center
			Vector3 difference = resizedBounds.center - originalBounds.center;
			// Scaling moves the bounds center when the pivot is off center; this shift by the
			// center's movement puts it back. Translate without a space argument moves along the
			// target's own axes.
			p_TranslateTargets(-difference.x,-difference.y,0f);
			p_TranslateSpawnPools(-difference.x,-difference.y,0f);
			
			// Lastly adjust for position
			GBInsets sI = adj.GetScreenInsets();
			switch(anchorHorizontal)
			{
				case HorizontalAnchor.Left:
					p_TranslateTargets(sI.left - objectBoundsExtents.x, 0, 0);
					// Hinge anchors move by the inset alone, scaled by the resize factor in
					// p_TranslatePhysics2D, and skip both the center correction and the extent
					// terms.
					p_TranslatePhysics2D(sI.left, 0, 0);
					p_TranslateSpawnPools(sI.left - objectBoundsExtents.x, 0, 0);
					break;
				case HorizontalAnchor.Right:
					p_TranslateTargets(-sI.right + objectBoundsExtents.x, 0, 0);
					p_TranslatePhysics2D(-sI.right, 0, 0);
					p_TranslateSpawnPools(-sI.right + objectBoundsExtents.x, 0, 0);
					break;
			}
			switch(anchorVertical)
			{
				case VerticalAnchor.Top:
					// Top and Right use the negated inset while Bottom and Left use it as is, and
					// the sign of the extent term flips to match.
					p_TranslateTargets(0, -sI.top + objectBoundsExtents.y, 0);
					p_TranslatePhysics2D(0, -sI.top, 0);
					p_TranslateSpawnPools(0, -sI.top + objectBoundsExtents.y, 0);
					break;							
				case VerticalAnchor.Bottom:
					p_TranslateTargets(0,sI.bottom - objectBoundsExtents.y,0);
					p_TranslatePhysics2D(0, sI.bottom, 0);
					p_TranslateSpawnPools(0, sI.bottom - objectBoundsExtents.y, 0);
					break;
			}
		}
		
		private void p_TranslateTargets(float x, float y, float z)
		{
			target.Translate(x, y, z);
		}
		
		private void p_TranslatePhysics2D(float x, float y, float z)
		{
			if(adjustPhysics2D)
			{
				// The offset is multiplied by the per-axis factor from Resize, which is 1 when
				// Resize left the scale alone.
				x *= resizeWidthScale;
				y *= resizeHeightScale;
				
				for(int i = 0; i < hingeJoints2D.Length; i++)
				{
					HingeJoint2D joint = hingeJoints2D[i];
					joint.connectedAnchor = new Vector2(
						joint.connectedAnchor.x + x,
						joint.connectedAnchor.y + y);
				}
			}
		}
		
		private void p_TranslateSpawnPools(float x, float y, float z)
		{
			
		}
		
		private void p_ScaleSpawnPools(float wFactor, float hFactor)
		{
			
		}
		
		[Conditional("UNITY_EDITOR")]
		private void Reset()
		{
			if(EnforceOnePerGameObject()) return;
			if(EnforceRequiredComponentInScene<GBAspectSelector>()) return;
		}
	}
}
