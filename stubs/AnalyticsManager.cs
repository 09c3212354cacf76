// Stand-in for the analytics service (not rebuilt): each event is printed with its value.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AnalyticsManager
{
	public static AnalyticsManager instance = new AnalyticsManager();

	void Track(object value = null, [CallerMemberName] string eventName = "")
	{
		Debug.Log("[Analytics]: " + eventName + (value == null ? "" : " " + value));
	}

	public void AppFlowGameLaunch() { Track(); }
	public void AppFlowGameResume() { Track(); }
	public void AppFlowGamePause() { Track(); }
	public void AppFlowGameQuit() { Track(); }
	public void AppFlowMainMenu() { Track(); }
	public void AppFlowCouchSelect() { Track(); }
	public void AppFlowGameStart(string couchType) { Track(couchType); }
	public void AppFlowGameComplete(int score) { Track(score); }
	public void AppFlowSettingAudioOn() { Track(); }
	public void AppFlowSettingAudioOff() { Track(); }
	public void AppFlowBellesWarLink() { Track(); }
	public void PurchaseFunnelSuccess(string productID, int value) { Track(productID + " " + value); }
}
