/// <summary>
/// Sound and music, credits, restoring purchases, leaderboards and rating.
/// </summary>
public class SettingsScreen : CouchGameScreen
{
	public UILabel soundText;
	public UILabel musicText;

	private bool m_afterRun;

	public override void Initialize()
	{
		base.Initialize();
		CouchGameManager.Instance.GameStart += HandleGameStart;
		UpdateSoundButtons();
	}

	public void UpdateSoundButtons()
	{
		soundText.text = "Sound " + (AudioManager.audioMuted ? "Off" : "On");
		musicText.text = "Music " + (AudioManager.musicMuted ? "Off" : "On");
	}

	private void HandleGameStart()
	{
		m_afterRun = true;
	}

	public void HandleSound()
	{
		CouchGameManager.Instance.Sound();
	}

	public void HandleMusic()
	{
		CouchGameManager.Instance.Music();
	}

	public void HandleCredits()
	{
		CouchGameManager.Instance.Credits();
	}

	public void HandleRestore()
	{
		CouchGameManager.Instance.Restore();
	}

	public void HandleLeaderboards()
	{
		CouchGameManager.Instance.Leaderboards();
	}

	public void HandleRate()
	{
		CouchGameManager.Instance.Rate();
	}

	/// <summary>
	/// Back to the results after a run, else to the start screen.
	/// </summary>
	public void HandleBack()
	{
		if(m_afterRun)
			CouchGameManager.Instance.ResultsScreen();
		else
			CouchGameManager.Instance.StartScreen();
	}
}
