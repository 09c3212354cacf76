// Replacement for the NGUI interface kit: only the members that src/ and example/ call. Nothing is
// drawn; labels keep their text and buttons run their delegates on OnClick.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The root of the UI; its children are laid out in UI units, activeHeight of them to the screen's height.</summary>
public class UIRoot : MonoBehaviour
{
	public int activeHeight = 640;
}

public class UIPanel : MonoBehaviour {}

public class UIWidget : MonoBehaviour
{
	public int width;
	public int height;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget {}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback m_callback;

	public EventDelegate(Callback callback)
	{
		m_callback = callback;
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach(EventDelegate eventDelegate in list.ToArray())
			eventDelegate.m_callback();
	}
}
