/// <summary>
/// Where ScreenPlacement puts an object on the screen: a corner, the middle of an edge, or the centre.
/// </summary>
public enum ScreenPosition
{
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
