/// <summary>
/// The side of the screen a screen slides out to.
/// </summary>
public enum TransitionOutType
{
	OUT_TO_TOP,
	OUT_TO_BOTTOM,
	OUT_TO_LEFT,
	OUT_TO_RIGHT,
}
