/*
 * Shows a product's preview sprite with a lock object over it. Unlock either swaps to the unlocked
 * sprite and hides the lock at once, or, given a duration, tweens the lock upward while it blinks
 * and then hides it. Lock puts the lock back at its start position with the locked sprite.
 */
using UnityEngine;
using Holoville.HOTween;

public class PurchasePreview : MonoBehaviour
{
	public GameObject lockObject;
	public Sprite unlockedSprite;
	public Sprite lockedSprite;
	
	private bool m_isUnlocking;

	void Start()
	{
	}

	void Update()
	{
		if(m_isUnlocking)
		{
			if(Time.frameCount % 2 == 0)
			{
				bool lockVisible = lockObject.renderer.enabled;
				// While unlocking, the lock's renderer flips every second frame, so the lock
				// blinks.
				lockObject.renderer.enabled = !lockVisible;
			}
		}
	}
	
	public void Lock()
	{
		lockObject.SetActive(true);
		lockObject.transform.localPosition = Vector3.zero;
		GetComponent<SpriteRenderer>().sprite = lockedSprite;
	}
	
	public void Unlock(float animationDuration = 0f)
	{
		if(animationDuration > 0f)
		{
			Sequence animation = new Sequence();
			// Moves the lock 0.3 units up relative to its current position; Lock resets the
			// position for the next use.
			animation.Append(HOTween.To(lockObject.transform, animationDuration, new TweenParms().Prop("localPosition", new Vector3(0f, 0.3f, 0f), true).Ease(EaseType.EaseOutQuad)));
			animation.InsertCallback(0.01f, delegate() {
				m_isUnlocking = true;
				GetComponent<SpriteRenderer>().sprite = unlockedSprite;
			});
			animation.AppendCallback(delegate() {
	            lockObject.SetActive(false);
			});
			animation.Play();
		}
		else
		{
			lockObject.SetActive(false);
			GetComponent<SpriteRenderer>().sprite = unlockedSprite;
		}
	}
}
