using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The title screen: plays the intro, then lets the player in once the purchases are loaded.
/// </summary>
public class CouchGameStartScreen : CouchGameScreen
{
	public System.Action IntroComplete;

	public Transform logo;
	public UIButton playButton;

	/// <summary>
	/// Drops the logo in from above the screen; IntroComplete is raised when it lands.
	/// </summary>
	public void PlayIntro()
	{
		Enable(true);
		playButton.gameObject.SetActive(false);
		Vector3 logoPosition = logo.localPosition;
		logo.localPosition = logoPosition + new Vector3(0f, GUIHelper.Instance.ScreenHeight, 0f);
		HOTween.To(logo, 1.5f, new TweenParms().Prop("localPosition", logoPosition).Ease(EaseType.EaseOutBack).OnComplete(delegate() { IntroComplete(); }));
	}

	public void EnableGameAccess()
	{
		playButton.gameObject.SetActive(true);
	}

	public void HandlePlay()
	{
		CouchGameManager.Instance.PurchaseScreen();
	}

	public void HandleSettings()
	{
		CouchGameManager.Instance.Settings();
	}
}
