/// <summary>
/// The side of the screen a screen slides in from.
/// </summary>
public enum TransitionInType
{
	IN_FROM_TOP,
	IN_FROM_BOTTOM,
	IN_FROM_LEFT,
	IN_FROM_RIGHT,
}
