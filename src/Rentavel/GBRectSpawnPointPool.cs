/*
 * Generates spawn points inside the rectangle spanned by TopLeft and BottomRight, at TopLeft's z.
 * Continuous mode picks a random x and y. Grid mode uses SetGridCellSize to divide the area into
 * Rows by Cols cells and then steps through cell indexes. The stepping is sequential forward,
 * sequential in reverse, or random per call. As in the ranged pool, every call moves the same
 * generated child object. Grid values are valid only after SetGridCellSize has been called, and
 * ResetPool sets the starting cursor.
 */
using UnityEngine;
using System;

namespace Rentavel {
	public class GBRectSpawnPointPool : GBSpawnPointPool 
	{
		// Corners of the spawn area.
		// The other points are calculated based on these.
		public Vector3 TopLeft = new Vector3();
		public Vector3 BottomRight = new Vector3();

		// To corner the area in the editor
		public GameObject TopLeftSample = null;
		public GameObject BottomRightSample = null;

		// Reused for every generated point
		GBSpawnPoint ReturnedPoint = null;
		
		GBRectSpawnPointPoolType Type;
		float CellWidth;
		float CellHeight;
		int Rows = 0;
		int Cols = 0;
		int NextRowIdx = 0;
		int NextColIdx = 0;

		public override int Count { 
			// A grid holds Rows times Cols points. Continuous mode has no limit.
			get { return Type == GBRectSpawnPointPoolType.Grid ? Rows * Cols : int.MaxValue; } 
		}

		public float Width {
			get {
				return Mathf.Abs(BottomRight.x - TopLeft.x);
			}
		}
		
		public float Height {
			get {
				return Mathf.Abs(TopLeft.y - BottomRight.y);
			}
		}

		void Awake () {
		}

		public void SetGridCellSize (float cellW, float cellH) 
		{
			Type = GBRectSpawnPointPoolType.Grid;
			CellWidth = cellW;
			CellHeight = cellH;
			// With Width 10 and cellW 3 there are floor(3.33) = 3 columns. An area narrower than
			// one cell still gets one column, and the same applies to rows.
			Cols = Mathf.FloorToInt(Width / CellWidth);
			if(Cols <= 0)
				Cols = 1;
			Rows = Mathf.FloorToInt(Height / CellHeight);
			if(Rows <= 0)
				Rows = 1;
		}


		public void SetContinuous () 
		{
			Type = GBRectSpawnPointPoolType.Continuous;
		}
        
        public override void ResetPool()
        {
			NextRowIdx = 0;
			// The next index is taken before use, so a forward pass starts one before cell 0.
			NextColIdx = Reverse ? 0 : -1;
        }
                
        // Choose the given point in this sequence, given the
		// current settings.
        public override GBSpawnPoint GetNextPoint()
        {
			if(ReturnedPoint == null) {
				GameObject generated = new GameObject("_GeneratedSpawnPoint");
				ReturnedPoint = generated.AddComponent<GBSpawnPoint>();
				generated.transform.parent = transform;
			}
			
			if(Type == GBRectSpawnPointPoolType.Continuous) {
				float x = UnityEngine.Random.Range(BottomRight.x, TopLeft.x);
				float y = UnityEngine.Random.Range(TopLeft.y, BottomRight.y);
				float z = TopLeft.z;
				ReturnedPoint.transform.position = new Vector3(x, y,z);
				return ReturnedPoint;
			}
			
			if (Random) {
				// Integer Random.Range excludes its upper bound, so the cell indexes fall in 0 to
				// Cols-1 and 0 to Rows-1.
				NextColIdx = Mathf.RoundToInt(UnityEngine.Random.Range(0, Cols));
				NextRowIdx = Mathf.RoundToInt(UnityEngine.Random.Range(0, Rows));
			} else {
				SetNextGridIndex();
			}
			// Cell origins are offset from TopLeft.x and BottomRight.y by index times cell size.
			float finalX = NextColIdx * CellWidth + TopLeft.x;
			float finalY = NextRowIdx * CellHeight + BottomRight.y;
			ReturnedPoint.transform.position = new Vector3(finalX, finalY, TopLeft.z);
			return ReturnedPoint;
        }

		void SetNextGridIndex () {
			// The reverse cursor starts at cell (0,0), so its first step wraps to the last cell.
			// With 2x2 cells it visits (1,1), (0,1), (1,0), (0,0).
			if (Reverse) {
				if (--NextColIdx < 0) {
					NextColIdx = Cols - 1;
					if (--NextRowIdx < 0) {
						NextRowIdx = Rows - 1;
					}
				}
			} else {
				// The forward cursor starts at column -1 of row 0. With 2x2 cells it visits (0,0),
				// (1,0), (0,1), (1,1), then wraps to (0,0).
				if (++NextColIdx >= Cols) {
					NextColIdx = 0;
					if (++NextRowIdx >= Rows) {
						NextRowIdx = 0;
					}
				}
			}
		}
        
         public override void SkipPoints(int count)
        {
			// Only grid mode has a cursor to advance. Continuous mode ignores skips.
			if(Type == GBRectSpawnPointPoolType.Grid)
			{
               while(count-- > 0)
                    SetNextGridIndex();
			} 
        }
    }
}
