/// <summary>
/// HandleClose closes the credits by raising CouchGameManager's CloseCredits event.
/// </summary>
public class CreditsScreen : CouchGameScreen
{
	public void HandleClose()
	{
		CouchGameManager.Instance.CloseCredits();
	}
}
