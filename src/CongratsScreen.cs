/// <summary>
/// Shown instead of the results after a high score, until the followback form is sent.
/// </summary>
public class CongratsScreen : CouchGameScreen
{
	public void HandleFollowback()
	{
		CouchGameManager.Instance.Followback();
	}

	public void HandleClose()
	{
		CouchGameManager.Instance.CloseCongrats();
	}
}
