// The host: does the engine's part and holds no game logic. It builds the scene as the engine would
// load it, runs the first frame, brings the app to the front (OnApplicationPause(false)) and then takes
// the commands of README.md from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A static class that acts as the engine host: every member builds or drives the scene, and Main
/// is the entry point.
/// </summary>
public static class Program
{
	/// <summary>
	/// Creates a named object under parent, or at the root when parent is null. The parent is set
	/// before localPosition, so x and y are offsets in the parent's space, and z is always 0.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y);
		return gameObject;
	}

	/// <summary>
	/// Builds the object through Make and attaches one new T, returning that component. Any
	/// component can serve as parent because only its transform is used.
	/// </summary>
	static T Add<T>(string name, Component parent, float x = 0f, float y = 0f) where T : Component, new()
	{
		return Make(name, parent == null ? null : parent.transform, x, y).AddComponent<T>();
	}

	static UILabel Label(string name, Component parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Adds a BoxCollider because the tap command only finds objects with an enabled Collider. It
	/// then registers onClick in the button's onClick list.
	/// </summary>
	static UIButton Button(string name, Component parent, EventDelegate.Callback onClick)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.gameObject.AddComponent<BoxCollider>();
		EventDelegate.Add(button.onClick, onClick);
		return button;
	}

	/// <summary>
	/// The preview gets its own SpriteRenderer and a child named "lock" with another
	/// SpriteRenderer. That child is stored as lockObject.
	/// </summary>
	static PurchasePreview Preview(string name, Component parent)
	{
		PurchasePreview preview = Add<PurchasePreview>(name, parent);
		preview.gameObject.AddComponent<SpriteRenderer>();
		preview.lockObject = Make("lock", preview.transform);
		preview.lockObject.AddComponent<SpriteRenderer>();
		return preview;
	}

	/// <summary>
	/// True only when the object has a T and that T is enabled, so tap and hit skip disabled
	/// colliders.
	/// </summary>
	static bool Enabled<T>(GameObject gameObject) where T : Behaviour
	{
		T component = gameObject.GetComponent<T>();
		return component != null && component.enabled;
	}

	public static void Main()
	{
		// Builds the scene in dependency order and fills CouchGameMain's references before the
		// first frame runs.
		Add<Camera>("Main Camera", null).orthographicSize = 5f;
		GameObject background = Make("Background", null);
		// The background's bounds are 16 by 8 units, centred on the origin.
		background.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(16f, 8f, 0f));
		Transform prefabs = Make("Prefabs", null).transform;
		// Inactive. The girl template, the product previews and the couches are all placed under
		// it.
		prefabs.gameObject.SetActive(false);

		// The game world
		GameObject world = Make("GameWorld", null);
		// The start point is at (8, -1), on the right, and the end point is at (-8, -3), on the
		// left, so objects run leftward and down.
		Transform objectStart = Make("ObjectStart", world.transform, 8f, -1f).transform;
		Transform objectEnd = Make("ObjectEnd", world.transform, -8f, -3f).transform;
		// Three slope pieces on the "Slope" layer at x = i * 6 - 6, which gives -6, 0 and 6 for i
		// = 0, 1 and 2.
		for(int i = 0; i < 3; i++)
			Make("Slope" + i, world.transform, i * 6f - 6f, -3f).layer = LayerMask.NameToLayer("Slope");
		GameObject ground = Make("GroundCollider", world.transform, 0f, -3.5f);
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.AddComponent<BoxCollider2D>();
		// The bus has a BoxCollider2D so the hit command can find it by name.
		Add<PartyBus>("PartyBus", world.transform, 6f, -3.5f).gameObject.AddComponent<BoxCollider2D>();
		// Walls at x = -8 and x = 8, the same x as the start and end points.
		Collider2D[] walls = { Add<BoxCollider2D>("WallLeft", world.transform, -8f), Add<BoxCollider2D>("WallRight", world.transform, 8f) };
		GameObject girlSurface = Make("GirlSurface", world.transform, -2.6f, -1.8f);

		// The girls
		GirlObject girl = Add<GirlObject>("Girl", prefabs);
		girl.gameObject.AddComponent<BoxCollider2D>();
		girl.parts = new[] { Add<SpriteRenderer>("body", girl), Add<SpriteRenderer>("head", girl) };
		girl.heart = Add<GirlHeart>("heart", girl, 0f, 0.6f);
		girl.heart.gameObject.AddComponent<Animator>();
		girl.heart.girlHeartAnimation = girl.heart.gameObject.AddComponent<GirlHeartAnimation>();
		GirlFactory girlFactory = Add<GirlFactory>("GirlFactory", null);
		girlFactory.girlTemplate = girl;
		// Fills the public fields girl0Parts, girl1Parts and so on, up to GIRL_VARIATIONS - 1, by
		// reflection, with two sprites each. Each field must exist, or GetField returns null and
		// SetValue throws.
		for(int i = 0; i < GirlFactory.GIRL_VARIATIONS; i++)
			typeof(GirlFactory).GetField("girl" + i + "Parts").SetValue(girlFactory, new List<Sprite> { new Sprite(), new Sprite() });

		// A couch and a preview a product, as the purchase assets name them
		string[] products = { "BigRed", "SuperCouch", "DirtyPig", "UnlimitedRetries" };
		// Index i doubles as the LocalProductIdentifier value, so the names must stay in enum
		// order: BIG_RED 0, SUPER_COUCH 1, DIRTY_PIG 2, UNLIMITED_RETRIES 3. GREEN_COUCH gets
		// neither a preview nor a couch.
		for(int i = 0; i < products.Length; i++)
		{
			PurchasePreview preview = Preview(products[i] + "Preview", prefabs);
			preview.lockedSprite = new Sprite();
			preview.unlockedSprite = new Sprite();
			// Unlimited retries has a preview but no couch, so only three couch templates are
			// built.
			if(i == (int)LocalProductIdentifier.UNLIMITED_RETRIES)
				continue;
			PlayerCouch couch = Add<PlayerCouch>(products[i] + "Couch", prefabs);
			couch.couchType = (LocalProductIdentifier)i;
			couch.gameObject.AddComponent<Animator>();
			couch.gameObject.AddComponent<Rigidbody2D>();
			couch.gameObject.AddComponent<BoxCollider2D>();
			// PlayerCouch.Awake looks this child up by the exact name "GroundCheck".
			Make("GroundCheck", couch.transform, 0f, -0.6f);
		}

		// The UI
		UIRoot uiRoot = Add<UIRoot>("UIRoot", null);
		UITexture aspectBoundaries = Add<UITexture>("AspectBoundaries", uiRoot);
		// A 960 by 640 texture, later handed to CouchGameMain as aspectBoundaries.
		aspectBoundaries.SetDimensions(960, 640);
		UITexture fadedBlackBG = Add<UITexture>("FadedBlackBG", uiRoot);
		MessageManager messageManager = Add<MessageManager>("MessageManager", uiRoot);
		messageManager.messageText = Label("message", messageManager);

		CouchHud hud = Add<CouchHud>("Hud", uiRoot);
		hud.scoreText = Label("hudScore", hud);
		// The life meter is a root object, not under UIRoot. It sits at y = 4 and starts inactive.
		CouchLives lifeMeter = Add<CouchLives>("LifeMeter", null, 0f, 4f);
		lifeMeter.livesText = Label("lives", lifeMeter);
		lifeMeter.gameObject.SetActive(false);

		CouchGameStartScreen startScreen = Add<CouchGameStartScreen>("StartScreen", uiRoot);
		startScreen.logo = Label("title", startScreen, "Couch Game").transform;
		startScreen.playButton = Button("play", startScreen, startScreen.HandlePlay);
		Button("settings", startScreen, startScreen.HandleSettings);

		// The buy screen is also a root object, outside UIRoot.
		CouchBuyScreen buyScreen = Add<CouchBuyScreen>("BuyScreen", null);
		buyScreen.purchaseUI = Add<UIPanel>("PurchaseUI", buyScreen);
		buyScreen.leftArea = Add<UITexture>("leftArea", buyScreen.purchaseUI);
		buyScreen.startArea = Button("startArea", buyScreen.purchaseUI, buyScreen.HandleStartAreaPressed);
		buyScreen.titleText = Label("titleText", buyScreen.purchaseUI);
		buyScreen.descriptionText = Label("descriptionText", buyScreen.purchaseUI);
		buyScreen.priceText = Label("priceText", buyScreen.purchaseUI);
		buyScreen.tapToBuyText = Label("tapToBuyText", buyScreen.purchaseUI, "Tap To Buy");
		buyScreen.unlockText = Label("unlockText", buyScreen.purchaseUI, "Any couch bought unlocks unlimited retries");
		buyScreen.coolDownText = Label("coolDownText", buyScreen.purchaseUI);
		buyScreen.tapToStartText = Label("tapToStartText", buyScreen.purchaseUI);
		// Seven slots at x = (i - 3) * 2.5, giving -7.5, -5, …, 7.5, so slot 3 is the centre. Each
		// container gets a BoxCollider so tap can reach its OnClick, plus its own preview.
		buyScreen.slots = new Transform[7];
		buyScreen.containers = new CouchBuyContainer[7];
		for(int i = 0; i < 7; i++)
		{
			buyScreen.slots[i] = Make("slot" + i, buyScreen.transform, (i - 3) * 2.5f, 0f).transform;
			buyScreen.containers[i] = Add<CouchBuyContainer>("container" + i, buyScreen);
			buyScreen.containers[i].gameObject.AddComponent<BoxCollider>();
			buyScreen.containers[i].preview = Preview("preview", buyScreen.containers[i]);
		}

		FeatureScreen featureScreen = Add<FeatureScreen>("FeatureScreen", uiRoot);
		// FeatureScreen.Enable reads selectedCouchData through this reference, so it must be set
		// before the feature screen is shown.
		featureScreen.buyScreen = buyScreen;
		featureScreen.titleText = Label("featureTitle", featureScreen);
		featureScreen.descriptionText = Label("featureDescription", featureScreen);
		Button("buy", featureScreen, featureScreen.HandleBuy);
		Button("closeFeature", featureScreen, featureScreen.HandleClose);

		ResultsScreen resultsScreen = Add<ResultsScreen>("ResultsScreen", uiRoot);
		resultsScreen.scoreText = Label("resultsScore", resultsScreen);
		resultsScreen.girlsText = Label("resultsGirls", resultsScreen);
		resultsScreen.retryButton = Button("retry", resultsScreen, resultsScreen.HandleRetry);
		Button("couches", resultsScreen, resultsScreen.HandleCouches);
		Button("resultsSettings", resultsScreen, resultsScreen.HandleSettings);
		Button("resultsLeaderboards", resultsScreen, resultsScreen.HandleLeaderboards);

		// Created before the settings buttons because two of those buttons bind to its handlers.
		CouchGameMain main = Add<CouchGameMain>("CouchGameMain", null);
		SettingsScreen settingsScreen = Add<SettingsScreen>("SettingsScreen", uiRoot);
		settingsScreen.soundText = Label("soundText", settingsScreen);
		settingsScreen.musicText = Label("musicText", settingsScreen);
		Button("sound", settingsScreen, settingsScreen.HandleSound);
		Button("music", settingsScreen, settingsScreen.HandleMusic);
		Button("credits", settingsScreen, settingsScreen.HandleCredits);
		Button("restore", settingsScreen, settingsScreen.HandleRestore);
		Button("leaderboards", settingsScreen, settingsScreen.HandleLeaderboards);
		Button("rate", settingsScreen, settingsScreen.HandleRate);
		Button("fullscreen", settingsScreen, main.HandleFullscreen);
		Button("belleswar", settingsScreen, main.HandleBellesWar);
		Button("back", settingsScreen, settingsScreen.HandleBack);

		CreditsScreen creditsScreen = Add<CreditsScreen>("CreditsScreen", uiRoot);
		Label("creditsText", creditsScreen, "Made by the couch crew");
		Button("closeCredits", creditsScreen, creditsScreen.HandleClose);

		CongratsScreen congratsScreen = Add<CongratsScreen>("CongratsScreen", uiRoot);
		Label("congratsText", congratsScreen, "Congratulations! Want a followback?");
		Button("followback", congratsScreen, congratsScreen.HandleFollowback);
		Button("closeCongrats", congratsScreen, congratsScreen.HandleClose);

		FollowbackScreen followbackScreen = Add<FollowbackScreen>("FollowbackScreen", uiRoot);
		followbackScreen.nameInput = Add<UIInput>("name", followbackScreen);
		Button("submit", followbackScreen, followbackScreen.HandleSubmit);
		Button("backToCongrats", followbackScreen, followbackScreen.HandleBackToCongrats);
		Button("closeFollowback", followbackScreen, followbackScreen.HandleClose);

		KillScreen killScreen = Add<KillScreen>("KillScreen", uiRoot);
		Label("killText", killScreen, "You crashed the party bus!");
		Button("closeKillScreen", killScreen, killScreen.HandleClose);

		AudioManager audioManager = Add<AudioManager>("AudioManager", null);
		// Two AudioSources on one object, one for music and one for voice. songs holds one clip
		// for each CouchGameSong value.
		audioManager.musicSource = audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.voiceSource = audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.songs = new[] { new AudioClip(), new AudioClip() };
		audioManager.voiceOvers = new[] { new AudioClip() };

		main.uiRoot = uiRoot;
		main.hud = hud;
		main.lifeMeter = lifeMeter;
		main.objectStartPoint = objectStart;
		main.objectEndPoint = objectEnd;
		main.aspectBoundaries = aspectBoundaries;
		main.startScreen = startScreen;
		main.fadedBlackBG = fadedBlackBG;
		main.buyScreen = buyScreen;
		main.resultsScreen = resultsScreen;
		main.settingsScreen = settingsScreen;
		main.creditsScreen = creditsScreen;
		main.killScreen = killScreen;
		main.congratsScreen = congratsScreen;
		main.followbackScreen = followbackScreen;
		main.featureScreen = featureScreen;
		main.messageManager = messageManager;
		main.backgroundPlane = background;
		main.gameWorldContainer = world;
		main.signInManager = Add<SignInManager>("SignInManager", null);
		main.walls = walls;
		main.girlSurface = girlSurface;
		// Sequence interval in seconds.
		main.globalSequenceInterval = 1.5f;

		// One frame runs before the app is brought to the front.
		Engine.Step();
		Engine.Broadcast("OnApplicationPause", false);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Splits into at most three parts, so "type name Jo Ann" yields ["type", "name", "Jo
			// Ann"] and keeps the text's spaces. An empty line matches no case.
			string[] words = line.Trim().Split(new[] { ' ' }, 3);
			string name = words.Length > 1 ? words[1] : "";
			// Snapshot of the objects taken before the command runs. In Unity, FindObjectsOfType
			// returns only active objects.
			GameObject[] active = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
			switch(words[0])
			{
			case "wait":
				// Seconds are converted to 60 frames each and rounded, so "wait 0.5" steps 30
				// frames. The number is parsed with a dot decimal, and a missing or non-numeric
				// value makes float.Parse throw.
				for(int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60f); i > 0; i--)
					Engine.Step();
				break;
			case "tap":
				// Takes the first match with an exact name and an enabled Collider. If several
				// objects match, array order decides.
				GameObject tapped = Array.Find(active, o => o.name == name && Enabled<Collider>(o));
				if(tapped == null)
					Console.WriteLine("tap " + name + ": nothing to tap");
				else
					tapped.SendMessage("OnClick");
				break;
			case "type":
				// Sets the field to everything after the name, or to empty. If no object with a
				// UIInput has that name, Array.Find returns null and the chained call throws.
				Array.Find(active, o => o.name == name && o.GetComponent<UIInput>() != null).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
				break;
			case "touch":
				// Marks a left-button press for the next frame and then steps once, so
				// PlayerCouch.FixedUpdate can see GetMouseButtonDown(0) during that step.
				Input.pressKey = KeyCode.Mouse0;
				Input.pressFrame = Time.frameCount + 1;
				Engine.Step();
				break;
			case "hit":
				// Prefix match, so one name can reach objects whose names have added endings. Both
				// the couch and the other object are required.
				GameObject other = Array.Find(active, o => o.name.StartsWith(name) && Enabled<Collider2D>(o));
				if(main.playerCouch == null || other == null)
				{
					Console.WriteLine("hit " + name + ": nothing to hit");
					break;
				}
				// Sends OnCollisionEnter2D to both sides, each carrying the other side's collider,
				// so each side's handler sees whom it met.
				Collision2D couchSide = new Collision2D();
				couchSide.collider = other.GetComponent<Collider2D>();
				main.playerCouch.gameObject.SendMessage("OnCollisionEnter2D", couchSide);
				Collision2D otherSide = new Collision2D();
				otherSide.collider = main.playerCouch.GetComponent<Collider2D>();
				other.SendMessage("OnCollisionEnter2D", otherSide);
				break;
			case "offline":
				// No command sets reachability back, so the app stays offline for the rest of the
				// session.
				Application.internetReachability = NetworkReachability.NotReachable;
				break;
			case "pause":
			case "resume":
				// Both commands share the broadcast; only "pause" passes true.
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				break;
			case "quit":
				// Returns so that the Quit after the loop does not run a second time.
				Quit();
				return;
			case "look":
				// Prints the text of every active UILabel.
				foreach(GameObject gameObject in active)
					if(gameObject.GetComponent<UILabel>() != null)
						Console.WriteLine(gameObject.name + ": " + gameObject.GetComponent<UILabel>().text);
				break;
			}
		}
		// End of input quits the same way.
		Quit();
	}

	/// <summary>
	/// Broadcasts OnApplicationQuit first, then saves, so preferences set by quit handlers are
	/// written.
	/// </summary>
	static void Quit()
	{
		Engine.Broadcast("OnApplicationQuit");
		PlayerPrefs.Save();
	}
}
