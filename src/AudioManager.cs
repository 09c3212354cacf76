/*
 * Plays music and voice-overs on two AudioSources. Awake stores the latest instance in Instance,
 * and Initialize starts KALEB_JAVI_JAM at volume 0.89. Each mute call sets its source and keeps
 * the choice in a static flag.
 */
using UnityEngine;

/// <summary>
/// Plays the songs and the voice-overs, and mutes them.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;
	public static bool audioMuted;
	public static bool musicMuted;

	public AudioSource musicSource;
	public AudioSource voiceSource;
	/// <summary>
	/// One a CouchGameSong, in its order.
	/// </summary>
	public AudioClip[] songs;
	public AudioClip[] voiceOvers;

	private void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		PlaySong(CouchGameSong.KALEB_JAVI_JAM, 0.89f);
	}

	public void PlaySong(CouchGameSong song, float volume)
	{
		Debug.Log("[AudioManager PlaySong]: " + song);
		// Indexes songs by the enum value, so KALEB_JAVI_JAM (1) needs at least two clips.
		musicSource.clip = songs[(int)song];
		musicSource.volume = volume;
		musicSource.Play();
	}

	public void PlayRandomVO()
	{
		// Random.Range with ints excludes its maximum, so any voice-over index can be picked.
		voiceSource.clip = voiceOvers[Random.Range(0, voiceOvers.Length)];
		voiceSource.Play();
	}

	public void MuteAudio(bool mute)
	{
		audioMuted = mute;
		voiceSource.mute = mute;
	}

	public void MuteMusic(bool mute)
	{
		musicMuted = mute;
		musicSource.mute = mute;
	}
}
