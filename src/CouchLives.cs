using UnityEngine;

/// <summary>
/// The life meter: the lives left in the run.
/// </summary>
public class CouchLives : MonoBehaviour
{
	public UILabel livesText;

	public void Init()
	{
		livesText.text = CouchGameManager.Instance.Lives.ToString();
	}

	private void Update()
	{
		Init();
	}
}
