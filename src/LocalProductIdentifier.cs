/// <summary>
/// The game's products; each one's number is its bit in the saved purchases.
/// </summary>
public enum LocalProductIdentifier
{
	BIG_RED,
	SUPER_COUCH,
	DIRTY_PIG,
	UNLIMITED_RETRIES,
	GREEN_COUCH,
}
