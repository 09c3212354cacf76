using UnityEngine;

/// <summary>
/// A girl on the slope. Hit by the player's couch she is caught: she stops, sits on the couch's
/// girl surface and her heart rises.
/// </summary>
public class GirlObject : PlayerObstacleBase
{
	public SpriteRenderer[] parts;
	public GirlHeart heart;

	[HideInInspector]
	public bool isCaught;

	private void OnCollisionEnter2D(Collision2D collision)
	{
		PlayerCouch couch = collision.collider.GetComponent<PlayerCouch>();
		if(isCaught || couch == null)
			return;

		isCaught = true;
		isTravelling = false;
		transform.parent = couch.girlSurface;
		transform.localPosition = Vector3.zero;
		GetComponent<Collider2D>().enabled = false;
		heart.Enable();
		CouchGameManager.Instance.CollectGirl();
	}

	/// <summary>
	/// Readies the girl to go back to the pool.
	/// </summary>
	public void ResetGirl()
	{
		isCaught = false;
		isTravelling = false;
		GetComponent<Collider2D>().enabled = true;
		heart.Disable();
		gameObject.SetActive(false);
	}
}
