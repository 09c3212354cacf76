using UnityEngine;

/// <summary>
/// Something on the slope: while a run is on it travels the slope line from the object start point
/// toward the end point at the level's speed.
/// </summary>
public class PlayerObstacleBase : MonoBehaviour, IPlayerObstacle
{
	[HideInInspector]
	public bool isTravelling;

	public bool HasPassedEnd
	{
		get
		{
			SlopeInfo slopeInfo = CouchGameManager.Instance.SlopeInfo;
			return (transform.localPosition.x - slopeInfo.objectEnd.localPosition.x) * slopeInfo.run >= 0f;
		}
	}

	private void Update()
	{
		if(!isTravelling || CouchGameManager.Instance.IsGameOver)
			return;

		SlopeInfo slopeInfo = CouchGameManager.Instance.SlopeInfo;
		Vector3 position = transform.localPosition;
		position.x += (slopeInfo.run > 0f ? 1f : -1f) * CouchGameManager.Instance.LevelSpeed * Time.deltaTime;
		position.y = slopeInfo.slope * position.x + slopeInfo.yIntercept;
		transform.localPosition = position;
	}
}
