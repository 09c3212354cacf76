using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Base of the game's screens: shows and hides them, and slides them in and out from a side of the screen.
/// </summary>
public class CouchGameScreen : MonoBehaviour
{
	[HideInInspector]
	public bool isEnabled;

	protected List<UILabel> m_screenText;

	private static UITexture m_designArea;

	private Vector3 m_restPosition;
	private Tweener m_transition;

	/// <summary>
	/// Keeps the area the UI was designed for.
	/// </summary>
	public static void InitUI(UITexture designArea)
	{
		m_designArea = designArea;
	}

	/// <summary>
	/// Scales the UI so that the design area fits the screen.
	/// </summary>
	public static void ResizeUI(Transform ui)
	{
		float scale = System.Math.Min(GUIHelper.Instance.ScreenWidth / m_designArea.width, GUIHelper.Instance.ScreenHeight / m_designArea.height);
		ui.localScale = new Vector3(scale, scale, 1f);
	}

	public virtual void Initialize()
	{
		m_restPosition = transform.localPosition;
	}

	public virtual void Enable(bool enable)
	{
		isEnabled = enable;
		gameObject.SetActive(enable);
	}

	public void TransitionIn(TransitionInType type, float duration, float delay)
	{
		Enable(true);
		transform.localPosition = m_restPosition + OffScreen((int)type);
		Slide(m_restPosition, duration, delay, null);
	}

	public void TransitionOut(TransitionOutType type, float duration, float delay)
	{
		Slide(m_restPosition + OffScreen((int)type), duration, delay, delegate() { Enable(false); });
	}

	private void Slide(Vector3 position, float duration, float delay, System.Action onComplete)
	{
		if(m_transition != null)
			HOTween.Kill(m_transition);
		m_transition = HOTween.To(transform, duration, new TweenParms().Prop("localPosition", position).Ease(EaseType.EaseOutQuad).Delay(delay).OnComplete(onComplete));
	}

	/// <summary>
	/// How far from rest a screen is when it is just off the given side: top, bottom, left or right.
	/// </summary>
	private static Vector3 OffScreen(int side)
	{
		float width = GUIHelper.Instance.ScreenWidth;
		float height = GUIHelper.Instance.ScreenHeight;
		switch(side)
		{
		case 0:
			return new Vector3(0f, height, 0f);
		case 1:
			return new Vector3(0f, -height, 0f);
		case 2:
			return new Vector3(-width, 0f, 0f);
		default:
			return new Vector3(width, 0f, 0f);
		}
	}
}
