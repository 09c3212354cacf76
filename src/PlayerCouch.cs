using UnityEngine;

/// <summary>
/// The couch the player rides. A touch while it is landed during a run makes it jump.
/// </summary>
public class PlayerCouch : Couch
{
	public LocalProductIdentifier couchType;
	public float jumpVelocity = 8f;

	[HideInInspector]
	public Transform girlSurface;

	private void Awake()
	{
		groundCheck = transform.Find("GroundCheck");
		animator = GetComponent<Animator>();
		CouchLanded += HandleCouchLanded;
	}

	/// <summary>
	/// Lets the couch drop; it counts as jumping until it lands.
	/// </summary>
	public void EnablePhysics()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		animator.SetBool("isJumping", true);
	}

	private void FixedUpdate()
	{
		if(Input.GetMouseButtonDown(0) && !CouchGameManager.Instance.IsGameOver && !animator.GetBool("isJumping"))
		{
			Debug.Log("[PlayerCouch FixedUpdate]: jump");
			animator.SetBool("isJumping", true);
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, jumpVelocity, 0f);
		}
	}

	private void HandleCouchLanded()
	{
		Debug.Log("[PlayerCouch HandleCouchLanded]: landed");
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
	}
}
