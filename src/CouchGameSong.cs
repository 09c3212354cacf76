/// <summary>
/// The songs AudioManager plays, by their place in its songs.
/// </summary>
public enum CouchGameSong
{
	JANOSKIANS,
	KALEB_JAVI_JAM,
}
