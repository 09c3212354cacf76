/*
 * Drives the built example as a child `dotnet` process, writing a script of commands to its
 * standard input and asserting on the lines it prints. The commands include wait, tap, hit, touch,
 * look, offline, pause, resume, type and quit. Each run gets a working folder that holds a
 * PlayerPrefs.txt of tab-separated key and value lines. Tests reuse a folder across runs when
 * stored state such as the cooldown or a locked couch must carry over, and they seed or edit that
 * file to set up a case. Every run through Play also fails if the output mentions an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Each test runs the built example with typed input in a fresh folder and reads what it prints; the
/// granted purchase runs the host in this process, as the only test that sets Application.isEditor.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Every script begins with this wait, and the launch test checks that the main menu is printed
	/// after it.
	/// </summary>
	const string Launch = "wait 3\n";
	/// <summary>
	/// From the menu, tap play opens the couch select and tapping startArea starts a run with the
	/// selected couch, which is Big Red by default as the GameStart asserts show.
	/// </summary>
	const string Run = Launch + "tap play\ntap startArea\n";
	// A girl comes every 1.5 s: catching them ends the run above 130000 points, once three got away.
	static readonly string HighRun = new StringBuilder().Insert(0, "wait 1.5\nhit Girl\n", 26) + "wait 12\n";

	/// <summary>
	/// Makes a new unique temp folder with PlayerPrefs.txt set to prefs, so a folder starts with
	/// only the keys a test seeds.
	/// </summary>
	static string NewFolder(string prefs = "")
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		// The file is created even when prefs is empty.
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), prefs);
		return folder;
	}

	/// <summary>Runs the example in the folder with the input, and then, 3 s later, with later.</summary>
	static string Play(string input, string folder = null, string later = "")
	{
		// The path is quoted so that a test output directory containing spaces still forms one
		// argument.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"");
		// Without a folder, each run gets a fresh one and shares no stored state with other runs.
		start.WorkingDirectory = folder ?? NewFolder();
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using Process process = Process.Start(start);
		process.StandardInput.Write(input);
		process.StandardInput.Flush();
		// The second script is sent only after 3 s of real time, which lets the pause test measure
		// time passing between pause and resume.
		if(later.Length > 0)
		{
			Thread.Sleep(3000);
			process.StandardInput.Write(later);
		}
		// Closing input ends the script, and reading all output before WaitForExit keeps the child
		// from blocking on a full output pipe.
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	/// <summary>
	/// Counts non-overlapping occurrences: splitting "a jump b jump" on "jump" gives 3 pieces, so
	/// the count is 2.
	/// </summary>
	static int Count(string output, string text) { return output.Split(text).Length - 1; }

	[Fact]
	public void Launch_PlaysTheIntroThenLoadsThePurchases()
	{
		string folder = NewFolder();
		string output = Play(Launch + "look\n", folder);
		Assert.Contains("[Analytics]: AppFlowGameLaunch", output);
		Assert.Contains("[Analytics]: AppFlowMainMenu\ntitle: Couch Game", output);
		// Loading the purchases into an empty folder stores pc_loadletter as 9.
		Assert.Contains("pc_loadletter\t9", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
	}

	[Fact]
	public void CouchSelect_BringsTheTappedCouchToTheMiddle()
	{
		// The first look shows the default couch's start text, and tapping container5 moves the
		// selection by one.
		string output = Play(Launch + "tap play\nlook\ntap container5\nlook\n");
		Assert.Contains("tapToStartText: Tap Here To Start\nWith Big Red", output);
		Assert.Contains("indexShift: 1\ntitleText: Dirty Pig\ndescriptionText: Five lives, and it talks.", output);
	}

	[Fact]
	public void BuyACouch_FailsWithNoStoreOrNetworkAndStaysLocked()
	{
		string folder = NewFolder();
		// The first buy fails because no store is found, and the second, after offline, fails for
		// lack of network.
		string output = Play(Launch + "tap play\ntap container4\nwait 0.5\ntap startArea\nwait 0.5\ntap buy\nwait 2.5\nlook\n" +
							 "offline\ntap startArea\nwait 0.5\ntap buy\nwait 0.5\ntap startArea\nwait 0.5\nlook\n", folder);
		Assert.Contains("Connecting to App Store...\nError: Unable to locate store products!", output);
		Assert.Contains("HandleMessage]: Unable to locate store products!\ntitleText: Super Couch", output);
		// Only output after the network message is checked, so that the earlier store error's
		// lines are not matched.
		string afterOffline = output.Substring(output.IndexOf("No network available!\nTry again later.\n"));
		Assert.Contains("titleText: Super Couch", afterOffline);
		Assert.DoesNotContain("message:", afterOffline);
		Assert.DoesNotContain("featureTitle", afterOffline);
		// A later run in the same folder still offers the purchase, so the couch stayed locked.
		Assert.Contains("SHOW PURCHASE INFO", Play(Launch + "tap play\ntap container4\n", folder));
	}

	[Fact]
	public void BuyACouch_GrantedUnlocksItWithUnlimitedRetries()
	{
		// Seeded as 1, pc_loadletter must read 11 after the grant.
		string folder = NewFolder("pc_loadletter\t1\n");
		// The working directory and console are process-wide, so Program.Main reads this script
		// and writes prefs into this folder, and the relative path read at the end resolves here.
		Directory.SetCurrentDirectory(folder);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(Launch + "tap play\ntap container4\nwait 0.5\ntap startArea\nwait 0.5\ntap buy\nwait 1.5\nlook\n"));
		UnityEngine.Application.isEditor = true;
		Program.Main();
		Assert.Contains("productID Unlock SUPER_COUCH", output.ToString());
		Assert.Contains("productID Unlock UNLIMITED_RETRIES", output.ToString());
		Assert.Contains("tapToStartText: Tap Here To Start", output.ToString());
		Assert.Contains("pc_loadletter\t11", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void PlayARun_ScoresCatchesJumpsAndEnds()
	{
		// Landed must come before the one printed jump, so only a touch made after the ground hit
		// jumps.
		string output = Play(Run + "wait 2\nlook\ntouch\nhit Girl\nhit GroundCollider\ntouch\nwait 10\nlook\n");
		Assert.Contains("hudScore: 1000\nlives: 3", output);
		Assert.Contains("[CouchGameManager CollectGirl]: girls 1, score 6008", output);
		Assert.Contains("landed\n[PlayerCouch FixedUpdate]: jump", output);
		Assert.Equal(1, Count(output, "jump"));
		Assert.Contains("a girl got away, lives 0\n[Analytics]: AppFlowGameComplete", output);
		Assert.Contains("resultsGirls: 1", output);
	}

	[Fact]
	public void PartyBus_ShowsTheKillScreen()
	{
		string output = Play(Run + "hit PartyBus\nlook\ntap closeKillScreen\nlook\n");
		Assert.Contains("landed", output);
		Assert.Equal(1, Count(output, "killText: "));
	}

	[Fact]
	public void RunRules_OnlyMissedGirlsCostLivesAndANewRunStartsAfresh()
	{
		// A run is started, a girl is caught and another escapes, costing one life. After retry no
		// girl is there yet, and the first catch of each run scores 6000, counted twice.
		string output = Play(Run + "wait 2\nhit Girl\nwait 3\nlook\nwait 10\ntap retry\nhit Girl\nwait 2\nhit Girl\n");
		Assert.Contains("lives: 3\n[CouchGameManager Update]: a girl got away, lives 2", output);
		Assert.Contains("AppFlowGameStart BIG_RED\nhit Girl: nothing to hit", output);
		Assert.Equal(2, Count(output, "girls 1, score 6000\n"));
	}

	[Fact]
	public void Results_ShowTheRunAndLeadOn()
	{
		string output = Play(Run + "wait 10\nlook\ntap resultsLeaderboards\ntap retry\nwait 10\ntap couches\nwait 0.5\nlook\n");
		// The final score is taken from the analytics line so it can be matched on the results
		// screen and as best score.
		string score = Regex.Match(output, @"AppFlowGameComplete (\d+)").Groups[1].Value;
		Assert.Contains("resultsScore: " + score + "\nresultsGirls: 0", output);
		Assert.Contains("best score " + score, output);
		Assert.Equal(2, Count(output, "AppFlowGameStart BIG_RED"));
		Assert.Equal(2, Count(output, "AppFlowCouchSelect"));
		Assert.EndsWith("tapToStartText: Tap Here To Start\nWith Big Red\n[Analytics]: AppFlowGameQuit\n", output);
	}

	[Fact]
	public void Cooldown_WaitsFiveMinutesWithoutUnlimitedRetries()
	{
		string folder = NewFolder("pc_loadletter\t1\n");
		// Seeding pc_loadletter as 1 leaves retries limited, so ending a run shows a cooldown
		// starting near five minutes, as 04:5x.
		string output = Play(Run + "wait 10\ntap couches\nwait 0.5\nlook\ntap container4\nwait 0.5\nlook\ntap startArea\nquit\n", folder);
		Assert.Contains("coolDownText: All ouchies healed in: 04:5", output);
		Assert.Contains("tapToStartText: Ouchies take time to heal.\n\nRetry again in 04:5", output);
		Assert.Contains("tap startArea: nothing to tap", output);

		string prefsPath = Path.Combine(folder, "PlayerPrefs.txt");
		string prefs = File.ReadAllText(prefsPath);
		string saved = Regex.Match(prefs, @"CoolDownSavedTicks\t(\d+)").Groups[1].Value;
		// Moving the saved ticks back 290 s leaves about 10 s of cooldown, so after wait 8 the
		// timer shows 00:0x and the start tap is accepted.
		File.WriteAllText(prefsPath, prefs.Replace(saved, (long.Parse(saved) - TimeSpan.FromSeconds(290).Ticks).ToString()));
		output = Play(Launch + "tap play\ntap container4\nwait 0.1\nlook\nwait 8\nlook\ntap startArea\n", folder);
		Assert.Contains("Retry again in 00:0", output);
		Assert.Contains("tapToStartText: Tap Here To Start\nWith Big Red", output);
		Assert.Contains("AppFlowGameStart BIG_RED", output);
	}

	[Fact]
	public void CongratsAndFollowback_AfterAHighScoreUntilTheFormIsSent()
	{
		// Over four high-scoring runs, the third submits the form twice: first with no name, which
		// prompts, then with name=Sam.
		string output = Play(Run + HighRun + "look\ntap closeCongrats\nwait 0.5\nlook\n" +
							 "tap retry\n" + HighRun + "tap followback\nwait 0.5\ntap backToCongrats\nwait 0.5\nlook\ntap followback\nwait 0.5\ntap closeFollowback\nwait 0.5\nlook\n" +
							 "tap retry\n" + HighRun + "tap followback\nwait 0.5\ntap submit\ntype name Sam\ntap submit\nwait 0.5\nlook\n" +
							 "tap retry\n" + HighRun + "look\n");
		Assert.Equal(2, Count(output, "congratsText: "));
		Assert.Equal(4, Count(output, "resultsScore: "));
		Assert.Contains("HandleMessage]: Please enter your name.", output);
		Assert.Contains("SubmitFollowbackForm]: name=Sam", output);
	}

	[Fact]
	public void Settings_ToggleSoundShowCreditsRestoreAndGoBack()
	{
		string output = Play(Launch + "tap settings\nwait 0.5\ntap sound\ntap music\nlook\ntap credits\nwait 0.5\ntap closeCredits\nwait 0.5\n" +
							 "tap restore\nwait 0.5\nlook\nwait 3\nlook\ntap leaderboards\ntap rate\ntap fullscreen\ntap belleswar\ntap back\nwait 0.5\nlook\n" +
							 "tap play\ntap startArea\nwait 10\ntap resultsSettings\nwait 0.5\ntap back\nwait 0.5\nlook\n");
		Assert.Contains("soundText: Sound Off\nmusicText: Music Off", output);
		// Turning off sound and music each log the audio-off event once.
		Assert.Equal(2, Count(output, "AppFlowSettingAudioOff"));
		Assert.Contains("PlaySong]: JANOSKIANS\n[AudioManager PlaySong]: KALEB_JAVI_JAM", output);
		Assert.Contains("message: No purchases were restored.\nsoundText: Sound Off", output);
		Assert.Contains("best score 0\nHandleRate()\n[Screen fullScreen]: True\n[Analytics]: AppFlowBellesWarLink\n[Application OpenURL]: https://", output);
		Assert.Contains("title: Couch Game", output);
		Assert.Contains("resultsScore: ", output.Substring(output.IndexOf("AppFlowGameComplete")));
	}

	[Fact]
	public void PauseResumeQuit_SaveAndLoadTheCooldown()
	{
		// A 100 s cooldown saved just now makes the timer show 01:xx on entry.
		string folder = NewFolder("pc_loadletter\t1\nCoolDownTime\t100\nCoolDownSavedTicks\t" + DateTime.UtcNow.Ticks + "\n");
		string output = Play(Launch + "tap play\nwait 0.1\nlook\npause\n", folder, "resume\nwait 0.1\nlook\nquit\n");
		MatchCollection shown = Regex.Matches(output, @"healed in: 01:(\d\d)");
		// Seconds after resume must be at least 2 below those before pause, given the 3 s sleep,
		// for example 01:38 then 01:35.
		Assert.True(int.Parse(shown[1].Groups[1].Value) <= int.Parse(shown[0].Groups[1].Value) - 2);
		Assert.Contains("AppFlowGamePause\n[Analytics]: AppFlowGameResume", output);
		Assert.Contains("AppFlowGameQuit", output);
		float saved = float.Parse(Regex.Match(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")), @"CoolDownTime\t([\d.]+)").Groups[1].Value);
		// The stored cooldown must have dropped from 100 by the time spent, allowing between 3 and
		// 20 s of elapsed time.
		Assert.InRange(saved, 80f, 97f);
	}
}
