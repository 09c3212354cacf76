using UnityEngine;

/// <summary>
/// The score during a run.
/// </summary>
public class CouchHud : CouchGameScreen
{
	public UILabel scoreText;

	private void Update()
	{
		scoreText.text = CouchGameManager.Instance.PlayerScore.ToString();
	}
}
