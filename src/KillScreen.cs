/// <summary>
/// Shown when the couch lands on the party bus.
/// </summary>
public class KillScreen : CouchGameScreen
{
	public void HandleClose()
	{
		CouchGameManager.Instance.CloseKillScreen();
	}
}
