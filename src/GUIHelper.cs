using UnityEngine;

/// <summary>
/// The screen's size in UI units, from the UI root.
/// </summary>
public class GUIHelper
{
	private static readonly GUIHelper _instance = new GUIHelper();

	private UIRoot m_root;

	public static GUIHelper Instance
	{
		get { return _instance; }
	}

	public float ScreenHeight
	{
		get { return m_root.activeHeight; }
	}

	public float ScreenWidth
	{
		get { return ScreenHeight * Screen.width / Screen.height; }
	}

	public void Init(UIRoot root)
	{
		m_root = root;
	}
}
