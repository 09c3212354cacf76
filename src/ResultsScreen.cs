/// <summary>
/// The score and the girls collected in the last run.
/// </summary>
public class ResultsScreen : CouchGameScreen
{
	public UILabel scoreText;
	public UILabel girlsText;
	public UIButton retryButton;

	public override void Initialize()
	{
		base.Initialize();
		retryButton.gameObject.SetActive(false);
		PurchaseManager.Instance.SetInfiniteRetries += SetInfiniteRetries;
	}

	public override void Enable(bool enable)
	{
		base.Enable(enable);
		scoreText.text = CouchGameManager.Instance.PlayerScore.ToString();
		girlsText.text = CouchGameManager.Instance.GirlsCollected.ToString();
	}

	/// <summary>
	/// With unlimited retries the next run can start from here.
	/// </summary>
	public void SetInfiniteRetries()
	{
		retryButton.gameObject.SetActive(true);
	}

	public void HandleRetry()
	{
		CouchGameManager.Instance.GameStart();
	}

	public void HandleCouches()
	{
		CouchGameManager.Instance.GameReset();
		CouchGameManager.Instance.PurchaseScreen();
	}

	public void HandleSettings()
	{
		CouchGameManager.Instance.Settings();
	}

	public void HandleLeaderboards()
	{
		CouchGameManager.Instance.Leaderboards();
	}
}
