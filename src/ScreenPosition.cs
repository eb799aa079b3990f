/// <summary>
/// Nine screen positions in row-major order, top row first, valued 0 to 8; the row is value / 3 and
/// the column value % 3, so Right (5) is row 1, column 2.
/// </summary>
public enum ScreenPosition {
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
