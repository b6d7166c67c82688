/*
 * Checks the game end to end by feeding Program.Run the same command lines the console would, then
 * reading the scene, script fields and printed text. The constructor sends console output to a
 * fresh StringWriter and boots, so each test starts at a new menu and Count sees only that test's
 * output. The helpers chain commands: ToGo reaches the GO signal, Race also waits for the result
 * board, and Hold keeps a touch down for a whole wait.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		Program.Boot ();
	}

	static void Run (params string[] lines) { foreach (var line in lines) Program.Run (line); }
	static GameObject Find (string name) => GameObject.Find (name);
	static string Text (string name) => Find (name).GetComponent<TextMesh> ().text;
	static PlayerControl Player => Find ("Player").GetComponent<PlayerControl> ();
	/// <summary>
	/// Splitting on the text yields one more piece than there are matches, so two matches give
	/// three pieces and a count of 2.
	/// </summary>
	int Count (string text) => output.ToString ().Split (text).Length - 1;

	static void ToGo () => Run ("click play", "wait 0.4", "wait 3");

	static void Race (int taps)
	{
		ToGo ();
		// Each tap pair runs four frames. The loop after it then waits a second at a time until a
		// copy of the board brings a time1 row into the scene.
		for (int i = 0; i < taps; i++) Run ("tap button1", "tap button2");
		while (Find ("time1") == null) Run ("wait 1");
		Run ("wait 0.1");
	}

	static void Hold (string name, string seconds)
	{
		// Unlike the tap command, which clears touches after one frame, these stay set for every
		// frame of the wait.
		Input.touches = new[] { new Touch { position = Camera.main.WorldToScreenPoint (Find (name).transform.position) } };
		Run ("wait " + seconds);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void PlayShowsThePressedLookThenLoadsTheGame ()
	{
		Run ("click play");
		Assert.Equal (new Vector3 (0.9f, 0.9f, 1), Find ("play").transform.localScale);
		Assert.Equal (0.3f, Find ("play").renderer.material.color.a);
		// With the click's own frame, 0.28 s makes 18 frames and 0.02 s a 19th, so the load must
		// come at the end of exactly that frame.
		Run ("wait 0.28");
		Assert.Equal ("menu", Application.loadedLevelName);
		Run ("wait 0.02");
		Assert.Equal ("game", Application.loadedLevelName);
	}

	[Fact]
	public void CountdownGoesGetSetGoThenClears ()
	{
		Run ("click play", "wait 0.4");
		Assert.Equal ("GET", Text ("message"));
		Run ("wait 2");
		Assert.Equal ("SET", Text ("message"));
		Assert.Equal ("0", Text ("timer1"));
		Assert.False (Find ("Player3").GetComponent<Animator> ().enabled);
		Run ("wait 1");
		Assert.Equal ("GO !!", Text ("message"));
		Assert.NotNull (Find ("pistol"));
		Assert.All (GameObject.FindGameObjectsWithTag ("Player"), g => Assert.True (g.GetComponent<Animator> ().enabled));
		Run ("wait 1");
		Assert.Equal ("", Text ("message"));
	}

	[Fact]
	public void DestroyMeRemovesThePistolAfterItsTime ()
	{
		ToGo ();
		Run ("wait 0.9");
		Assert.NotNull (Find ("pistol"));
		Run ("wait 0.05");
		Assert.Null (Find ("pistol"));
	}

	[Fact]
	public void TapsSpeedThePlayerUpWhileAllRunAndTimersCount ()
	{
		ToGo ();
		float speed = Player.speed;
		Run ("tap button2");
		// The expected change is one boost of 1.22/60 and a loss of 0.05/60 in each of the two
		// frames the tap command runs.
		Assert.Equal (speed + 1.22f / 60 - 2 * 0.05f / 60, Player.speed, 5);
		Assert.True (Find ("Player5").transform.localPosition.y > 0);
		Assert.NotEqual ("0", Text ("timer1"));
		Assert.NotEqual ("0", Text ("timer4"));
	}

	[Fact]
	public void HoldingGivesOneBoostAndNoneBeforeGo ()
	{
		Run ("click play", "wait 0.4");
		Hold ("button1", "0.1");
		Assert.Equal (0.6f, Player.speed);
		Run ("wait 3");
		float speed = Player.speed;
		Hold ("button1", "0.5");
		// Holding for 0.5 s is 30 frames, so the expected value has one boost but thirty losses.
		Assert.Equal (speed + 1.22f / 60 - 30 * 0.05f / 60, Player.speed, 5);
	}

	[Fact]
	public void SpeedIsCappedThenBleedsOffToHalf ()
	{
		ToGo ();
		for (int i = 0; i < 40; i++) Run ("tap button1");
		// After 40 taps the speed may exceed 1.22 by at most one boost step. Fifteen seconds later
		// it may fall below 0.5 by at most one loss step.
		Assert.InRange (Player.speed, 1.22f, 1.22f + 1.22f / 60);
		Run ("wait 15");
		Assert.InRange (Player.speed, 0.5f - 0.05f / 60, 0.5f);
	}

	[Fact]
	public void FinishFillsSlotsInOrderReportsTheScoreAndShowsTheBoardTwoSecondsLater ()
	{
		ToGo ();
		while (Player.arrayIndex < 6) Run ("wait 0.02");
		var times = Player.Results.Select (double.Parse).ToArray ();
		Assert.Equal (times.OrderBy (t => t), times);
		Assert.Equal ("YOU", Player.nameOfplayer[PlayerControl.youArrayIndex]);
		Assert.Equal ("CHAMP", Player.nameOfplayer[PlayerControl.champArrayIndex]);
		Run ("wait 1.95");
		Assert.Null (Find ("board"));
		Run ("wait 0.1", "click leaderboard");
		Assert.NotNull (Find ("board"));
		Assert.False (Find ("button1").renderer.enabled || Find ("button2").renderer.enabled);
		// The reported score is the player's time scaled by 10000 and rounded, so 12.3456 s would
		// be 123456 in the printed leaderboard list.
		Assert.Contains (" " + (long)Math.Round (times[PlayerControl.youArrayIndex] * 10000), output.ToString ());
	}

	[Fact]
	public void BoardListsFinishersWithYouAndChampRedAndChampWhenYouWin ()
	{
		Race (150);
		Assert.Equal (0, PlayerControl.youArrayIndex);
		Assert.NotNull (Find ("champ"));
		for (int i = 0; i < 5; i++) {
			Assert.Equal (Player.nameOfplayer[i], Text ("player" + (i + 1)));
			Assert.Equal (Player.Results[i], Text ("time" + (i + 1)));
			bool red = i == PlayerControl.youArrayIndex || i == PlayerControl.champArrayIndex;
			Assert.Equal (red ? Color.red : Color.white, Find ("" + (i + 1)).renderer.material.color);
		}
	}

	[Fact]
	public void EveryFifthBoardShowsAnInterstitialAndTheCountStartsAgain ()
	{
		Run ("wait 0.1");
		for (int board = 1; board <= 6; board++) {
			int ads = Count ("interstitial");
			Race (0);
			Assert.Null (Find ("champ"));
			// The wait before the loop lets the sign-in interstitial print first. After that only
			// the fifth board adds one, and the stored times count reads 1 after the sixth.
			Assert.Equal (board == 5 ? 1 : 0, Count ("interstitial") - ads);
			Run ("tap restart", "wait 0.1");
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("times"));
	}

	[Fact]
	public void RestartDuringTheRaceBringsBackTheMenu ()
	{
		ToGo ();
		Run ("tap restart");
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.NotNull (Find ("play"));
	}

	[Fact]
	public void AcceptedSignInShowsAnInterstitialAndEscapeQuits ()
	{
		Run ("wait 0.1");
		Assert.Equal (1, Count ("Chartboost: interstitial"));
		Run ("click play", "wait 0.4", "key Escape");
		Assert.True (Application.quitting);
	}

	[Fact]
	public void LeaderboardOpensWhenSignedIn ()
	{
		Run ("wait 0.1", "click leaderboard");
		Assert.Equal (new Vector3 (0.9f, 0.9f, 1), Find ("leaderboard").transform.localScale);
		Assert.Equal (1, Count ("Play Games leaderboard:"));
	}

	[Fact]
	public void RefusedSignInShowsNoAdAndTheLeaderboardSignsInFirst ()
	{
		Run ("signin no", "wait 0.1", "click leaderboard");
		Assert.Equal (0, Count ("interstitial") + Count ("Play Games leaderboard:"));
		Run ("signin yes", "click leaderboard");
		Assert.Equal (1, Count ("Play Games leaderboard:"));
		Assert.Equal (1, Leaderboards.loggedIn);
	}

	[Fact]
	public void MoreAppsOpensAfterThePressedLook ()
	{
		Run ("click moreapps");
		Assert.Equal (new Vector3 (0.9f, 0.9f, 1), Find ("moreapps").transform.localScale);
		Assert.Equal (0, Count ("more apps"));
		Run ("wait 0.3");
		Assert.Equal (1, Count ("Chartboost: more apps"));
	}

	[Fact]
	public void Button1FollowsTheScreenShape ()
	{
		Run ("click play", "wait 0.4", "screen 1024 768", "wait 0.02");
		// With offset 0.3 and factor 5 on a 1024×768 screen, x should be (0.3 - 1.333) × 5 ≈
		// -5.167.
		Assert.Equal ((0.3f - 1024f / 768) * 5, Find ("button1").transform.position.x, 4);
	}
}
