/*
 * Sets up the couch game scene and routes game-wide events to its screens. Awake sizes the game
 * world to the camera and fills the static screen and path coordinates. It also tilts slope
 * objects, initialises CouchGameManager and subscribes a handler to each manager event. Start
 * initialises every screen hidden and plays the intro; after it, sign-in and local purchase data
 * load, and the loaded data enables game access. From then on the manager's events drive the flow
 * through the buy screen, the game run, the delayed results or congrats screen, and the settings,
 * credits, followback and restore screens, with the faded black background behind overlays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class CouchGameMain : MonoBehaviour {
	
	/// <summary>
	/// Caps the girl count in ResultsSequence and is also its divisor, so the results delay stays
	/// between 1 and 2 seconds.
	/// </summary>
	public const float MAX_GIRLS = 10f; //number of girls to look at for delay
	/// <summary>
	/// Reset to false on every Awake.
	/// </summary>
	public static bool FORCE_CONGRATS = false;
	/// <summary>
	/// Local position inside gameWorldContainer where the player couch is placed at each game
	/// start.
	/// </summary>
	public static Vector3 START_POSITION = new Vector3(-2.6f,-2.4f,0);

	public float initialLevelSpeed = 5f;
	/// <summary>
	/// In degrees; ApplySlopeToObjects rotates slope-layer objects by its negative, and the value
	/// is also passed to CouchGameManager.Init.
	/// </summary>
	public float slopeAngle = 2.5f;
	
	// CONTEXT VARIABLES
	public static Vector3 ObjectWorldStartPoint;
	/// <summary>
	/// Along with the fields beside it, these are static copies filled once by ResizeToScreen
	/// during Awake; anything that reads them earlier gets default zero values.
	/// </summary>
	public static Vector3 ObjectWorldEndPoint;
	public static Vector3 ObjectLocalStartPoint;
	public static Vector3 ObjectLocalEndPoint;
	public static Vector3 ScreenWorldTopRight;
	public static Vector3 ScreenWorldBottomLeft;
	public static Vector3 ScreenLocalTopRight;
	public static Vector3 ScreenLocalBottomLeft;
	public static float ScreenWorldWidth;
	public static float ScreenWorldHeight;
	/// <summary>
	/// The main camera's viewport rect, captured at the same time as the sizes above.
	/// </summary>
	public static Rect CameraRect;
	
	// EXTERNAL REFERENCES
	public UIRoot uiRoot;
	public CouchHud hud;
	public CouchLives lifeMeter;
	public Transform objectStartPoint;
	public Transform objectEndPoint;
	public UITexture aspectBoundaries;
	public CouchGameStartScreen startScreen;
	public UITexture fadedBlackBG;
	public CouchBuyScreen buyScreen;
	public ResultsScreen resultsScreen;
	public SettingsScreen settingsScreen;
	public CreditsScreen creditsScreen;
	public KillScreen killScreen;
	public CongratsScreen congratsScreen;
	public FollowbackScreen followbackScreen;
	public FeatureScreen featureScreen;
	public MessageManager messageManager;
	public GameObject backgroundPlane;
	public GameObject gameWorldContainer;
	public SignInManager signInManager;
	
	/// <summary>
	/// Created or replaced in HandleGameStart from the couch chosen on the buy screen, so it is
	/// null until the first game start.
	/// </summary>
	[HideInInspector]
	public PlayerCouch playerCouch;
	/// <summary>
	/// These colliders are disabled for the length of a run and enabled again at game over.
	/// </summary>
	public Collider2D[] walls;
	public GameObject girlSurface;
	public float globalSequenceInterval;
	
	// INTERNAL VARIABLES
	private bool m_gameStarted;
	[SerializeField]
   	private PartyBus m_partyBus;

	/// <summary>
	/// Runs before Start, so world scaling, the static coordinates and every manager subscription
	/// are in place before any screen is initialised or the intro plays.
	/// </summary>
	private void Awake() {
		FORCE_CONGRATS = false;
		if(signInManager != null) {
			signInManager.Initialize();
		}
		//ignore layer collisions so player's arm doesn't collide with girls
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Girls"),LayerMask.NameToLayer("PlayerAttach"));
		// The same exclusion applies between the player layer and the attach layer.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"),LayerMask.NameToLayer("PlayerAttach"));
		// Caps rendering at 60 frames per second and keeps the device screen from dimming during
		// play.
		Application.targetFrameRate = 60;		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// ResizeToScreen runs before the manager's Init, so the static coordinates are filled
		// before the manager starts.
		ResizeToScreen();
		ApplySlopeToObjects();
		
		// Level speed, sequence interval and slope angle come from the Inspector fields of this
		// component.
		CouchGameManager.Instance.Init(initialLevelSpeed,globalSequenceInterval,slopeAngle,
									   objectStartPoint, objectEndPoint);
		// Each manager event gets one handler here, and each handler reacts by changing which
		// screens are shown or by forwarding to another manager.
		CouchGameManager.Instance.PurchaseScreen += HandlePurchaseScreen;
		CouchGameManager.Instance.GameStart += HandleGameStart;
		CouchGameManager.Instance.GameOver += HandleGameOver;
		CouchGameManager.Instance.GameReset += HandleGameReset;
		CouchGameManager.Instance.Settings += HandleSettings;
		CouchGameManager.Instance.StartScreen += HandleStartScreen;
		CouchGameManager.Instance.ResultsScreen += HandleResultsScreen;
		CouchGameManager.Instance.Credits += HandleCredits;
		CouchGameManager.Instance.ShowFeatureScreen += HandleFeatureScreen;
		CouchGameManager.Instance.ShowKillScreenCongrats += HandleShowKillScreenCongrats;
		CouchGameManager.Instance.CloseCredits += HandleCloseCredits;
		CouchGameManager.Instance.CloseKillScreen += HandleCloseKillScreen;
		CouchGameManager.Instance.Leaderboards += HandleLeaderboards;
		CouchGameManager.Instance.Rate += HandleRate;
		CouchGameManager.Instance.Restore += HandleRestore;
		CouchGameManager.Instance.RestoreFinished += HandleRestoreFinished;
		CouchGameManager.Instance.Sound += HandleAudio;
		CouchGameManager.Instance.Music += HandleMusic;
		CouchGameManager.Instance.Followback += HandleFollowback;
		CouchGameManager.Instance.SubmitFollowback += HandleSubmitFollowback;
		CouchGameManager.Instance.BackToCongrats += HandleBackToCongrats;
		CouchGameManager.Instance.CloseCongrats += HandleCloseCongrats;
		CouchGameManager.Instance.CloseFollowback += HandleCloseFollowback;

		AnalyticsManager.instance.AppFlowGameLaunch();
	}
	
	/// <summary>
	/// Finds the visible world size from rays at viewport corners (0,0) and (1,1), then scales the
	/// game world so the background plane's height matches the screen height. For example, a view
	/// 10 world units tall over a background 20 units tall gives a scale of 0.5 on x and y, with z
	/// left at 1.
	/// </summary>
	void ResizeToScreen() {
		//set dimensions	
		Ray topLeftRay = Camera.main.ViewportPointToRay(Vector3.zero);
		// Viewport (1,1) is the top-right corner; its ray origin becomes ScreenWorldTopRight.
		Ray bottomRightRay = Camera.main.ViewportPointToRay(Vector3.one);		
		ScreenWorldWidth = bottomRightRay.origin.x - topLeftRay.origin.x;
		ScreenWorldHeight = bottomRightRay.origin.y - topLeftRay.origin.y;
		CameraRect = Camera.main.rect;		
		
		//set plane identifier context var
		Bounds backgroundBounds = backgroundPlane.renderer.bounds;
		// Height comes from the renderer's world-space bounds.
		float backgroundHeight = backgroundBounds.max.y - backgroundBounds.min.y;
		
		//set scaling of world
		float worldScale = ScreenWorldHeight / backgroundHeight; 
		gameWorldContainer.transform.localScale = new Vector3(worldScale,worldScale,1); //scale the game world
		// The buy screen gets the same scale as the game world.
		buyScreen.transform.localScale = new Vector3(worldScale,worldScale,1);
					
		//set all locations
		ObjectWorldStartPoint = objectStartPoint.position;
		// These world positions are read after the container has been rescaled.
		ObjectWorldEndPoint = objectEndPoint.position;		
		ObjectLocalStartPoint = objectStartPoint.localPosition;
		ObjectLocalEndPoint = objectEndPoint.localPosition;
		
		ScreenWorldTopRight = bottomRightRay.origin;
		ScreenWorldBottomLeft = topLeftRay.origin;
		
		// MultiplyVector applies only the matrix's rotation and scale, not its translation, to the
		// corner points.
		ScreenLocalTopRight = gameWorldContainer.transform.worldToLocalMatrix.MultiplyVector(bottomRightRay.origin);
		ScreenLocalBottomLeft = gameWorldContainer.transform.worldToLocalMatrix.MultiplyVector(topLeftRay.origin);
		
		//faded black bg
		fadedBlackBG.SetDimensions(Screen.width,Screen.height);
		
		//lifemeter
		Vector3 lifeMeterPosition = lifeMeter.transform.position;
		// Moves the life meter's x to the screen's left edge while keeping its y and z.
		lifeMeterPosition.x = topLeftRay.origin.x;
		lifeMeter.transform.position = lifeMeterPosition;
	}
	
	void ApplySlopeToObjects() {
		// Scans every active GameObject in the scene; only those on the Slope layer are changed.
		GameObject[] levelTiles = GameObject.FindObjectsOfType( typeof (GameObject) ) as GameObject[];
		foreach(GameObject tile in levelTiles) {
			if(tile.layer == LayerMask.NameToLayer("Slope")) {	
				// This replaces the whole rotation. With slopeAngle 2.5 the z rotation becomes
				// -2.5 degrees, a clockwise tilt.
				tile.transform.rotation = Quaternion.Euler(new Vector3(0,0,-slopeAngle));		
			}
		}
	}
	
	/// <summary>
	/// Resuming reloads the cooldown and resubmits the followback form; pausing saves the cooldown
	/// so the value survives while the app is suspended.
	/// </summary>
	void OnApplicationPause(bool isPaused) {
		if(!isPaused) {
			AnalyticsManager.instance.AppFlowGameResume();
			FollowbackScreen.SubmitFollowbackForm();
			CouchGameManager.Instance.LoadCoolDown();
		}
		else {
			AnalyticsManager.instance.AppFlowGamePause();	
			CouchGameManager.Instance.SaveCoolDown();
		}
	}
	
	void OnApplicationQuit() {
		AnalyticsManager.instance.AppFlowGameQuit();
		// Quitting saves the cooldown the same way pausing does.
		CouchGameManager.Instance.SaveCoolDown();
	}
		
	/// <summary>
	/// Every screen is initialised and then hidden, so only the intro shows at first; the game
	/// world stays inactive until HandlePurchaseScreen.
	/// </summary>
	void Start() {
		GUIHelper.Instance.Init(uiRoot);				
		CouchGameScreen.InitUI(aspectBoundaries);
		
		//init UI
		settingsScreen.Initialize();
		settingsScreen.Enable(false);
		
		creditsScreen.Initialize();
		creditsScreen.Enable(false);
		
		killScreen.Initialize();
		killScreen.Enable(false);
		
		resultsScreen.Initialize();
		resultsScreen.Enable(false);
		
		congratsScreen.Initialize();
		congratsScreen.Enable(false);
		
		followbackScreen.Initialize();
		followbackScreen.Enable(false);
		
		featureScreen.Initialize();
		featureScreen.Enable(false);
		
		hud.Initialize();
		hud.Enable(false);
		
		messageManager.Init();
		
		gameWorldContainer.SetActive(false);
		startScreen.Initialize();
		startScreen.PlayIntro();
		// When the intro finishes, HandleIntroComplete starts sign-in and purchase loading.
		startScreen.IntroComplete += HandleIntroComplete;
		
		AudioManager.Instance.Initialize();
		FollowbackScreen.SubmitFollowbackForm();
	}	
	
	void HandleIntroComplete() {
		if(signInManager != null) {
			signInManager.CheckSignIn();
		}
		// The handler is subscribed before Init, so the load event is handled even if Init raises
		// it immediately.
		PurchaseManager.Instance.LocalPurchaseDataLoaded += HandleLocalProductsLoaded;
		PurchaseManager.Instance.Init();
		
		AnalyticsManager.instance.AppFlowMainMenu();
	}
	
	void HandleLocalProductsLoaded() {
		// Game access is enabled only after local purchase data has loaded; an unlimited-retries
		// purchase also switches the results screen to infinite retries.
		startScreen.EnableGameAccess();
		if(PurchaseManager.Instance.LocalPurchaseData[LocalProductIdentifier.UNLIMITED_RETRIES].isPurchased) {
			resultsScreen.SetInfiniteRetries();
		}
		
		// The buy screen is initialised here rather than in Start, after purchase data exists, and
		// stays hidden until HandlePurchaseScreen.
		buyScreen.Initialize();
		buyScreen.Enable(false);
	}
	
	/// <summary>
	/// Shows the buy screen over the now-active game world; the results screen slides out only if
	/// it is enabled, as when returning from a finished run.
	/// </summary>
	public void HandlePurchaseScreen() {
		fadedBlackBG.gameObject.SetActive(false);
		
		startScreen.Enable(false);
		buyScreen.Enable(true);
		gameWorldContainer.SetActive(true);			
		if(resultsScreen.isEnabled) {
			resultsScreen.TransitionOut(TransitionOutType.OUT_TO_RIGHT,0.15f,0);
		}
		
		AnalyticsManager.instance.AppFlowCouchSelect();
		
		if(signInManager != null){
			signInManager.AutoSignIn();
		}
	}
	
	void HandleGameStart() {
		fadedBlackBG.gameObject.SetActive(false);
		
		resultsScreen.Enable(false);
		m_gameStarted = true;
		//set up game
		hud.Enable(true);
		
		lifeMeter.gameObject.SetActive(true);
		
		// The existing couch is kept when the chosen type is unchanged; otherwise the old one is
		// destroyed and the selected prefab instantiated, so at most one player couch exists.
		if(playerCouch == null || (playerCouch.couchType != buyScreen.selectedCouchData.gameCouch.couchType)) {
		    if(playerCouch != null) {
				Destroy(playerCouch.gameObject);
			}
			playerCouch = Instantiate(buyScreen.selectedCouchData.gameCouch) as PlayerCouch;
		}
		
		// Walls stay off during play and are turned back on in HandleGameOver.
		foreach(Collider2D wall in walls) {
			wall.enabled = false;
		}
		
		// Lives come from the selected couch data and are set before the life meter is
		// initialised.
		CouchGameManager.Instance.SetLives(buyScreen.selectedCouchData.lives);
		lifeMeter.Init();
			
		// Every start reparents the couch, resets its scale to one and moves it to START_POSITION,
		// so a reused couch begins each run in the same place.
		playerCouch.transform.parent = gameWorldContainer.transform;
		playerCouch.transform.localScale = Vector3.one;
		playerCouch.transform.localPosition = START_POSITION;
		playerCouch.girlSurface = girlSurface.transform;
		playerCouch.EnablePhysics();
		
		buyScreen.Enable(false);
		
		// Only the couch sold under this product identifier plays a random voice line.
		if(buyScreen.selectedCouchData.productID == LocalProductIdentifier.DIRTY_PIG){
			AudioManager.Instance.PlayRandomVO();	
		}
		
		AnalyticsManager.instance.AppFlowGameStart(playerCouch.couchType.ToString());
	}
	
	/// <summary>
	/// Re-enables the walls, starts the delayed results sequence and reports the final score to
	/// sign-in and analytics.
	/// </summary>
	void HandleGameOver() {
		foreach(Collider2D wall in walls) {
			wall.enabled = true;
		}
		
		m_gameStarted = false;
		StartCoroutine(ResultsSequence());
		
		int score = CouchGameManager.Instance.PlayerScore;
		if(signInManager != null) {
			signInManager.PostScore(score);
		}
		
		//analytics
		AnalyticsManager.instance.AppFlowGameComplete(score);
	}
	
	IEnumerator ResultsSequence() {
		// The wait grows with girls collected. Four girls give 4/10 = 0.4 and a 1.4 second wait,
		// while fifteen are capped at 10 for the maximum of 2 seconds.
		float girlsCollected = CouchGameManager.Instance.GirlsCollected > MAX_GIRLS ? MAX_GIRLS : CouchGameManager.Instance.GirlsCollected;
		float normalizedWaitTime = girlsCollected/MAX_GIRLS;
		yield return new WaitForSeconds(1+normalizedWaitTime);
		hud.Enable(false);		
		fadedBlackBG.gameObject.SetActive(true);
		// At or above 130000 points, the congrats screen appears while the FollowbackSubmitted
		// flag is 0; GetInt returns 0 for a missing key, so a first high score always goes to
		// congrats.
		if(CouchGameManager.Instance.PlayerScore >= 130000) {
			if(PlayerPrefs.GetInt("FollowbackSubmitted") == 0) {
				congratsScreen.TransitionIn(TransitionInType.IN_FROM_TOP,0.15f,0);
			}
			else {
				resultsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);		
			}			
		}
		else {
			resultsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);		
		}		
        yield return null;
	}
	
	/// <summary>
	/// Hides the overlay background, life meter and HUD object; HandleGameStart turns the life
	/// meter back on.
	/// </summary>
	void HandleGameReset() {
		fadedBlackBG.gameObject.SetActive(false);
		
		lifeMeter.gameObject.SetActive(false);
		
		hud.gameObject.SetActive(false);
	}
	
	void FixedUpdate() {
		// Advances the manager once per physics step rather than once per frame.
		CouchGameManager.Instance.Update();
		// Space ends the game at once, but only while the manager's debug flag is set.
		if(CouchGameManager.DEBUG_GAME_OVER && Input.GetKeyDown(KeyCode.Space)) {
			CouchGameManager.Instance.GameOver();		
		}
		
		// The cooldown counts down only while the game is over and time remains; Time.deltaTime
		// inside FixedUpdate returns the fixed timestep.
		if(CouchGameManager.Instance.CoolDownTime > 0 && CouchGameManager.Instance.IsGameOver) {
			CouchGameManager.Instance.DecrementCoolDown(Time.deltaTime);
		}
	}
	
	public void HandleFullscreen() {
		Screen.fullScreen = !Screen.fullScreen;	
	}
	
	public void HandleSettings() {
		fadedBlackBG.gameObject.SetActive(true);
		// The three checks are independent; the settings screen slides in from the side that
		// matches whichever screen is leaving.
		if(creditsScreen.isEnabled) {
			creditsScreen.Enable(false);
			settingsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);
		}
		
		if(startScreen.isEnabled) {
			startScreen.TransitionOut(TransitionOutType.OUT_TO_LEFT,0.15f,0);
			settingsScreen.TransitionIn(TransitionInType.IN_FROM_RIGHT,0.25f,0);
		}
		
		if(resultsScreen.gameObject.activeSelf) {
			resultsScreen.TransitionOut(TransitionOutType.OUT_TO_BOTTOM,0.15f,0);
			settingsScreen.TransitionIn(TransitionInType.IN_FROM_TOP,0.25f,0);
			
		}
	}
	
	public void HandleStartScreen() {
		settingsScreen.TransitionOut(TransitionOutType.OUT_TO_RIGHT,0.15f,0);
		startScreen.TransitionIn(TransitionInType.IN_FROM_LEFT,0.25f,0);		
	}
	
	public void HandleResultsScreen() {		
		// Settings slides out only if it is open, and results then slides in from the bottom.
		if(settingsScreen.isEnabled) {
			settingsScreen.TransitionOut(TransitionOutType.OUT_TO_TOP,0.15f,0);
		}
		
		resultsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);
	}
	
	/// <summary>
	/// Credits replace settings and switch the music; HandleCloseCredits reverses both.
	/// </summary>
	public void HandleCredits() {
		fadedBlackBG.gameObject.SetActive(true);
		hud.Enable(false);
		creditsScreen.Enable(true);
		settingsScreen.TransitionOut(TransitionOutType.OUT_TO_TOP,0.25f,0);
	
		AudioManager.Instance.PlaySong(CouchGameSong.JANOSKIANS, 0.89f);
	}
	
	public void HandleShowKillScreenCongrats() {
		killScreen.Enable(true);
	}
	
	private void HandleCloseCredits() {
		creditsScreen.Enable(false);
		settingsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);
		AudioManager.Instance.PlaySong(CouchGameSong.KALEB_JAVI_JAM, 0.89f);
	}
	
	private void HandleCloseKillScreen() {
		killScreen.Enable(false);		
	}
	
	public void HandleFeatureScreen() {
		featureScreen.TransitionIn(TransitionInType.IN_FROM_TOP,0.25f,0);
	}
	
	public void HandleLeaderboards() {
		Debug.Log("HandleLeaderboards()");
		if(signInManager != null) {
			signInManager.DisplayLeaderboard();
		}
	}
	
	public void HandleRate() {
		Debug.Log("HandleRate()");
	}
	
	public void HandleRestore() {
		// Settings slides out while restore runs, and RestoreMessage brings it back after the
		// result message.
		settingsScreen.TransitionOut(TransitionOutType.OUT_TO_RIGHT,0.15f,0);
		PurchaseManager.Instance.RestorePurchases();
	}
	
	public void HandleBellesWar() {
		// The link event is logged before the store page is opened.
		AnalyticsManager.instance.AppFlowBellesWarLink();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.pelsatia.belleswar.paid");
	}
	
	private void HandleRestoreFinished(string message) {
		Debug.Log("[CouchGameMain HandleRestoreFinished]: "+message);
		StartCoroutine(RestoreMessage(message));
	}
	
	/// <summary>
	/// Shows the restore result for three seconds, clears it, then slides settings back in from the
	/// right, the side HandleRestore sent it to.
	/// </summary>
	private IEnumerator RestoreMessage(string message) {
		MessageManager.Instance.Message(message);
		yield return new WaitForSeconds(3f);
		MessageManager.Instance.ClearMessages();
		settingsScreen.TransitionIn(TransitionInType.IN_FROM_RIGHT,0.25f,0);
        yield return null;
	}
	
	public void HandleAudio() {		
		// The new state is the opposite of the static flag; the settings buttons are then
		// refreshed to match, and the new state is logged.
		bool mute = !AudioManager.audioMuted;
		AudioManager.Instance.MuteAudio(mute);		
		settingsScreen.UpdateSoundButtons();
		
		if(mute) {
			AnalyticsManager.instance.AppFlowSettingAudioOff();
		}
		else {
			AnalyticsManager.instance.AppFlowSettingAudioOn();
		}
	}
	
	public void HandleMusic() {		
		// Same toggle for music alone, reported through the same audio on and off analytics calls.
		bool mute = !AudioManager.musicMuted;
		AudioManager.Instance.MuteMusic(mute);		
		settingsScreen.UpdateSoundButtons();
		
		if(mute) {
			AnalyticsManager.instance.AppFlowSettingAudioOff();
		}
		else {
			AnalyticsManager.instance.AppFlowSettingAudioOn();
		}
	}
	
	/// <summary>
	/// Followback sits between congrats and results: Followback and BackToCongrats switch between
	/// those two, while submitting or closing followback, or closing congrats, ends on results.
	/// </summary>
	void HandleFollowback() {
		congratsScreen.TransitionOut(TransitionOutType.OUT_TO_BOTTOM,0.15f,0);
		followbackScreen.TransitionIn(TransitionInType.IN_FROM_TOP,0.25f,0);
	}

	void HandleSubmitFollowback() {
		followbackScreen.TransitionOut(TransitionOutType.OUT_TO_RIGHT,0.15f,0);
		resultsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);
	}

	void HandleBackToCongrats() {
		followbackScreen.TransitionOut(TransitionOutType.OUT_TO_TOP,0.15f,0);
		congratsScreen.TransitionIn(TransitionInType.IN_FROM_BOTTOM,0.25f,0);
	}

	void HandleCloseCongrats() {
		congratsScreen.TransitionOut(TransitionOutType.OUT_TO_BOTTOM,0.15f,0);
		resultsScreen.TransitionIn(TransitionInType.IN_FROM_TOP,0.25f,0);
	}

	void HandleCloseFollowback() {
		followbackScreen.TransitionOut(TransitionOutType.OUT_TO_RIGHT,0.15f,0);
		resultsScreen.TransitionIn(TransitionInType.IN_FROM_LEFT,0.25f,0);
	}
}
