/*
 * Moves a heart left each frame while enabled, at 0.15 units per second scaled by the game's level
 * speed, and restarts its animation on Enable. Each finished animation jumps it to a random x
 * between -0.1 and 0.1.
 */
using UnityEngine;

public class GirlHeart : MonoBehaviour
{
	public GirlHeartAnimation girlHeartAnimation;

	public float startDelay;

	public bool m_enabled;

	void Awake()
	{
		girlHeartAnimation.AnimationComplete = HandleOnComplete;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_enabled)
		{
			Vector3 localPos = transform.localPosition;
			localPos.x -= Time.deltaTime * 0.15f * CouchGameManager.Instance.LevelSpeed;
			transform.localPosition = localPos;
		}
	}

	public void Enable()
	{
		m_enabled = true;
		girlHeartAnimation.Animate(startDelay);
		gameObject.SetActive(true);
	}

	public void Disable()
	{
		m_enabled = false;
		girlHeartAnimation.Stop();
		gameObject.SetActive(false);
	}

	void ChangePosition()
	{
		Vector3 localPos = transform.localPosition;
		localPos.x = Random.Range(-0.1f, 0.1f);
		transform.localPosition = localPos;
	}

	public void HandleOnComplete()
	{
		ChangePosition();
	}
}
