using UnityEngine;

/// <summary>
/// The followback form: the player's name, sent once.
/// </summary>
public class FollowbackScreen : CouchGameScreen
{
	// PlayerPref Key
	private const string PENDING_FORM_KEY = "FollowbackPendingName";

	public UIInput nameInput;

	public void HandleSubmit()
	{
		if(nameInput.value.Trim().Length == 0)
		{
			MessageManager.Instance.TimedMessage("Please enter your name.", 2f);
			return;
		}

		PlayerPrefs.SetString(PENDING_FORM_KEY, nameInput.value);
		PlayerPrefs.Save();
		SubmitFollowbackForm();
		CouchGameManager.Instance.SubmitFollowback();
	}

	public void HandleBackToCongrats()
	{
		CouchGameManager.Instance.BackToCongrats();
	}

	public void HandleClose()
	{
		CouchGameManager.Instance.CloseFollowback();
	}

	/// <summary>
	/// Sends the pending form, if there is one and the network is there. Its server is not part of
	/// this project, so sending prints the form.
	/// </summary>
	public static void SubmitFollowbackForm()
	{
		string name = PlayerPrefs.GetString(PENDING_FORM_KEY);
		if(name.Length == 0 || Application.internetReachability == NetworkReachability.NotReachable)
			return;

		Debug.Log("[FollowbackScreen SubmitFollowbackForm]: name=" + name);
		PlayerPrefs.SetInt("FollowbackSubmitted", 1);
		PlayerPrefs.SetString(PENDING_FORM_KEY, "");
		PlayerPrefs.Save();
	}
}
