/*
 * Keeps a run's score, collected girls and lives, and the cooldown that follows a run. It lives in
 * one eagerly created instance outside the scene. Init must run before a run: it computes the line
 * between the start and end points and subscribes the start and game-over handlers. Update is
 * called from outside each frame and does nothing until GameStart has run. The Action fields are
 * events that other classes raise or join; only CoolDownComplete is null-checked before it is
 * raised.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The rules of a run (score, girls, lives) and of the cooldown after it, and the events that
/// CouchGameMain and the screens join or raise.
/// </summary>
public class CouchGameManager
{
	public static bool DEBUG_GAME_OVER = false;

	/// <summary>
	/// 300 seconds, applied at game over unless unlimited retries is bought.
	/// </summary>
	public const float COOL_DOWN_SECONDS = 300f;
	private const float POINTS_PER_UNIT = 100f;
	private const int POINTS_PER_GIRL = 5000;
	// PlayerPref Keys
	private const string COOL_DOWN_KEY = "CoolDownTime";
	/// <summary>
	/// Stores ticks as a string because PlayerPrefs holds only int, float and string values.
	/// </summary>
	private const string COOL_DOWN_SAVED_KEY = "CoolDownSavedTicks";

	public Action PurchaseScreen;
	public Action GameStart;
	public Action GameOver;
	public Action GameReset;
	public Action Settings;
	public Action StartScreen;
	public Action ResultsScreen;
	public Action Credits;
	public Action ShowFeatureScreen;
	public Action ShowKillScreenCongrats;
	public Action CloseCredits;
	public Action CloseKillScreen;
	public Action Leaderboards;
	public Action Rate;
	public Action Restore;
	public Action<string> RestoreFinished;
	public Action Sound;
	public Action Music;
	public Action Followback;
	public Action SubmitFollowback;
	public Action BackToCongrats;
	public Action CloseCongrats;
	public Action CloseFollowback;
	public Action CoolDownComplete;

	private static readonly CouchGameManager _instance = new CouchGameManager();

	private SlopeInfo m_slopeInfo;
	private float m_sequenceInterval;
	private float m_sequenceTime;
	private float m_score;
	private int m_lives;
	private ObjectPool<GameObject> m_girlPool;
	private List<GirlObject> m_girls = new List<GirlObject>();

	/// <summary>
	/// A game starts over, so Update stays idle until HandleGameStart clears this flag.
	/// </summary>
	private CouchGameManager()
	{
		IsGameOver = true;
	}

	public static CouchGameManager Instance
	{
		get { return _instance; }
	}

	public SlopeInfo SlopeInfo
	{
		get { return m_slopeInfo; }
	}

	public float LevelSpeed
	{
		get { return m_slopeInfo.levelSpeed; }
	}

	public int PlayerScore
	{
		// Math.Round rounds halves to even, so a score of 2.5 shows as 2.
		get { return (int)Math.Round(m_score); }
	}

	public int GirlsCollected { get; private set; }

	public int Lives
	{
		get { return m_lives; }
	}

	/// <summary>
	/// True while no run is on.
	/// </summary>
	public bool IsGameOver { get; private set; }

	public float CoolDownTime { get; private set; }

	/// <summary>
	/// Precomputes the line y = slope * x + yIntercept through both points. For a start at (8, -1)
	/// and an end at (-8, -3), run = -16, rise = -2, slope = 0.125 and yIntercept = -1 - 0.125 * 8
	/// = -2.
	/// </summary>
	public void Init(float levelSpeed, float sequenceInterval, float slopeAngle, Transform objectStart, Transform objectEnd)
	{
		m_sequenceInterval = sequenceInterval;

		m_slopeInfo = new SlopeInfo();
		m_slopeInfo.angle = slopeAngle;
		m_slopeInfo.levelSpeed = levelSpeed;
		m_slopeInfo.objectStart = objectStart;
		m_slopeInfo.objectEnd = objectEnd;
		m_slopeInfo.run = objectEnd.localPosition.x - objectStart.localPosition.x;
		m_slopeInfo.rise = objectEnd.localPosition.y - objectStart.localPosition.y;
		m_slopeInfo.slope = m_slopeInfo.rise / m_slopeInfo.run;
		m_slopeInfo.yIntercept = objectStart.localPosition.y - m_slopeInfo.slope * objectStart.localPosition.x;

		GameStart += HandleGameStart;
		GameOver += HandleGameOver;
	}

	public void SetLives(int lives)
	{
		m_lives = lives;
	}

	/// <summary>
	/// During a run: scores the distance travelled, sends a girl down the slope every sequence
	/// interval, and takes a life for each girl that gets past the end point uncaught.
	/// </summary>
	public void Update()
	{
		if(IsGameOver)
			return;

		// Awards 100 points per unit of LevelSpeed per second: speed 3 held for 2 seconds adds 600
		// points.
		m_score += LevelSpeed * Time.deltaTime * POINTS_PER_UNIT;

		m_sequenceTime += Time.deltaTime;
		if(m_sequenceTime >= m_sequenceInterval)
		{
			// Subtracts the interval instead of resetting to zero, so overshoot carries over: with
			// an interval of 1.5 and a time of 1.6, 0.1 remains. At most one girl is sent per
			// call.
			m_sequenceTime -= m_sequenceInterval;
			SendGirl();
		}

		// Walks backwards so that RemoveAt does not skip the next girl.
		for(int i = m_girls.Count - 1; i >= 0; i--)
		{
			GirlObject girl = m_girls[i];
			if(!girl.isCaught && girl.HasPassedEnd)
			{
				m_girls.RemoveAt(i);
				StoreGirl(girl);
				m_lives--;
				Debug.Log("[CouchGameManager Update]: a girl got away, lives " + m_lives);
				if(m_lives <= 0)
				{
					GameOver();
					// Returns at once, leaving any remaining girls unchecked this frame.
					return;
				}
			}
		}
	}

	public void CollectGirl()
	{
		GirlsCollected++;
		m_score += POINTS_PER_GIRL;
		Debug.Log("[CouchGameManager CollectGirl]: girls " + GirlsCollected + ", score " + PlayerScore);
	}

	private void SendGirl()
	{
		// The pool supplies the object; it is then parented like the start point and placed
		// exactly on it.
		GirlObject girl = m_girlPool.New().GetComponent<GirlObject>();
		girl.transform.parent = m_slopeInfo.objectStart.parent;
		girl.transform.localPosition = m_slopeInfo.objectStart.localPosition;
		girl.gameObject.SetActive(true);
		girl.isTravelling = true;
		m_girls.Add(girl);
	}

	private void StoreGirl(GirlObject girl)
	{
		girl.ResetGirl();
		m_girlPool.Store(girl.gameObject);
	}

	private void HandleGameStart()
	{
		// The pool is built lazily at the first start, from the factory's template and InitGirl.
		if(m_girlPool == null)
			m_girlPool = new ObjectPool<GameObject>(GirlFactory.GirlTemplate.gameObject, GirlFactory.InitGirl);

		// Returns girls left over from the previous run to the pool. Lives are not reset here;
		// that is done through SetLives.
		foreach(GirlObject girl in m_girls)
			StoreGirl(girl);
		m_girls.Clear();

		m_score = 0f;
		m_sequenceTime = 0f;
		GirlsCollected = 0;
		IsGameOver = false;
	}

	private void HandleGameOver()
	{
		IsGameOver = true;
		if(!PurchaseManager.Instance.LocalPurchaseData[LocalProductIdentifier.UNLIMITED_RETRIES].isPurchased)
			CoolDownTime = COOL_DOWN_SECONDS;
	}

	/// <summary>
	/// Counts the cooldown down; it stops at 0, and then CoolDownComplete is raised.
	/// </summary>
	public void DecrementCoolDown(float seconds)
	{
		// Clamped at 0. For example, 10 seconds left minus 15 seconds passed gives 0.
		// CoolDownComplete is raised on every call that ends at 0, not only the first.
		CoolDownTime = Math.Max(0f, CoolDownTime - seconds);
		if(CoolDownTime == 0f && CoolDownComplete != null)
			CoolDownComplete();
	}

	public void SaveCoolDown()
	{
		PlayerPrefs.SetFloat(COOL_DOWN_KEY, CoolDownTime);
		PlayerPrefs.SetString(COOL_DOWN_SAVED_KEY, DateTime.UtcNow.Ticks.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Takes the saved cooldown back, less the real time that has passed since it was saved.
	/// </summary>
	public void LoadCoolDown()
	{
		// Without a saved timestamp, CoolDownTime keeps its current value.
		if(!PlayerPrefs.HasKey(COOL_DOWN_SAVED_KEY))
			return;

		CoolDownTime = PlayerPrefs.GetFloat(COOL_DOWN_KEY);
		// Deducts real elapsed time. For example, a saved value of 300 loaded 120 seconds later
		// becomes 180.
		if(CoolDownTime > 0f)
			DecrementCoolDown((float)TimeSpan.FromTicks(DateTime.UtcNow.Ticks - long.Parse(PlayerPrefs.GetString(COOL_DOWN_SAVED_KEY))).TotalSeconds);
	}
}
