/*
 * Plays whole runs of the game through the host's text commands and checks what was printed, the
 * texts and sprites of named objects and engine state. The constructor wipes PlayerPrefs, resets
 * the static flags that outlive a run, captures the console in a StringWriter and starts a new run
 * in the menu. Play empties that buffer first, so each call returns only the output of its own
 * commands, screens included.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

// Each test is a new run of the game, driven through the host's scenes as a player drives it.
public class GameTests {
	StringWriter output=new StringWriter();

	public GameTests() {
		PlayerPrefs.DeleteAll();
		GlavniMeni.bSplash=false;
		ZenvirixCMS.startInterstitialShow=false;
		Console.SetOut(output);
		Host.Start();
	}

	// What the game printed while the commands ran, screens included.
	string Play(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string c in commands) Host.Run(c);
		return output.ToString();
	}

	static string Txt(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static string Img(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }
	static Rigidbody2D Body() { return GameObject.Find("rope").transform.parent.rigidbody2D; }
	/// <summary>
	/// Split(string) cuts at each non-overlapping match, so "a x b x" gives three pieces and a
	/// count of 2.
	/// </summary>
	static int Count(string s, string part) { return s.Split(part).Length-1; }

	// From the menu into a game that the first tap has started; the rope is on its way.
	string StartGame() { return Play("frames 3", "click btnPlay", "frames 30", "down"); }

	[Fact]
	public void StartGoesOnceThroughTheSplashAndEscapeQuits() {
		Assert.Equal("meni", Application.loadedLevelName);
		// The run starts in the menu, yet its first frame moves to the splash scene, which shows
		// the start interstitial once.
		string o=Play("frames 1");
		Assert.Equal("splashScreen", Application.loadedLevelName);
		Assert.Equal(1, Count(o, "ad: start interstitial"));
		Play("frames 5");
		Assert.Equal("meni", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("AUDIO"));
		Assert.False(Application.quitting);
		Assert.Contains("Application.Quit", Play("escape"));
		Assert.True(Application.quitting);
	}

	[Fact]
	public void MenuShowsStatisticsAndPlayLoadsTheGame() {
		string o=Play("frames 3", "click btnStats", "click btnClose");
		Assert.Equal("00:00:00", Txt("txtTotalTime"));
		Assert.Equal("0 M", Txt("txtHS"));
		Assert.Contains("MeniStats: tStatsDown", o);
		Assert.Contains("MeniStats: tStatsUp", o);
		Assert.Contains("ad: banner 3", o);
		o=Play("click btnPlay", "frames 1");
		Assert.Contains("ad: banner hidden", o);
		Assert.Equal("igra", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("TUTORIAL"));
	}

	[Fact]
	public void MusicAndEffectsToggleInMenuAndGame() {
		string o=Play("frames 3", "click btnSound");
		Assert.True(GameObject.Find("AUDIO").GetComponent<AudioSource>().mute);
		Assert.Equal("imgSoundOff", Img("btnSound"));
		Assert.Contains("sound: btnClick", o);
		o=Play("click btnFX", "click btnPlay", "frames 2");
		Assert.DoesNotContain("sound:", o);
		Assert.Equal("imgSoundOff", Img("btnSound"));
		Assert.Equal("imgFXOff", Img("btnFX"));
		o=Play("click btnSound", "click btnFX");
		Assert.False(GameObject.Find("AUDIO").GetComponent<AudioSource>().mute);
		Assert.Equal("imgFXOn", Img("btnFX"));
		// With effects still off, the first of the two clicks is silent, so only one click sound
		// is heard.
		Assert.Equal(1, Count(o, "sound: btnClick"));
	}

	[Fact]
	public void FirstTapAfterHalfASecondStartsTheGame() {
		// One frame into the game scene is too early for a tap to start it; after 30 more frames a
		// tap does.
		string o=Play("frames 3", "click btnPlay", "frames 1", "down", "up");
		Assert.NotNull(GameObject.Find("TUTORIAL"));
		Assert.DoesNotContain("Pet:", o);
		o=Play("frames 30", "down");
		Assert.Null(GameObject.Find("TUTORIAL"));
		Assert.Null(GameObject.Find("TUTORIAL_S"));
		Assert.Null(GameObject.Find("TUTORIAL_F"));
		Assert.Contains("Pet: tStart", o);
	}

	[Fact]
	public void RopeHooksShortensAndIsCutOnRelease() {
		StartGame();
		Assert.Contains("scale (0.30, 15.00, 1.00)", Play("frames 60", "show rope"));
		HingeJoint2D hinge=GameObject.Find("Swing").GetComponent<HingeJoint2D>();
		Assert.True(hinge.enabled);
		Assert.Equal(GameObject.Find("target2").GetComponent<Rigidbody2D>(), hinge.connectedBody);
		string o=Play("up", "frames 5");
		Assert.DoesNotContain("tFalling", o);
		Assert.Contains("Pet: tFalling", Play("frames 10"));
		Assert.False(hinge.enabled);
		Assert.Contains("scale (0.30, 0.00, 1.00)", Play("show rope"));
		Assert.Contains("Pet: tGrabRight", Play("down", "up"));
		Assert.Contains("Pet: tGrabLeft", Play("down"));
	}

	[Fact]
	public void DistanceCountsAgainstTheBestAndRestartPlaysAgain() {
		StartGame();
		Play("swing 12.5 0", "frames 43");
		Assert.Equal("10 M", Txt("txtDist"));
		Assert.True(Time.timeScale>1);
		Play("swing -12.5 0", "frames 20");
		Assert.Equal("10 M", Txt("txtDist"));
		Play("hit wall", "frames 30", "click btnRestart", "frames 3");
		Assert.Equal("igra", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("TUTORIAL"));
		Play("frames 30", "down", "swing 12.5 0", "frames 23");
		Assert.Equal("5 M", Txt("txtMaxDist"));
		Play("frames 40");
		Assert.Equal("", Txt("txtMaxDist"));
		Assert.Equal("15 M", Txt("txtDist"));
	}

	[Fact]
	public void ItemAddsBonusAndIsCollectedButDoesNotEndTheGame() {
		StartGame();
		string o=Play("hit item1", "frames 1");
		// Score.Update gives 0 distance + 1 item × 10 = 10, and the item is destroyed while the
		// game goes on.
		Assert.Equal("10 M", Txt("txtDist"));
		Assert.Null(GameObject.Find("item1"));
		Assert.DoesNotContain("Pet: tEnd", o);
	}

	[Fact]
	public void PauseIsIgnoredBeforeTheTapWhileHeldAndJustAfterTheLast() {
		string o=Play("frames 3", "click btnPlay", "frames 30", "click btnPause", "escape");
		Assert.DoesNotContain("MeniPauza", o);
		// A pause is also ignored while the finger is held; 30 frames after release it is
		// accepted.
		o=Play("down", "escape", "up", "frames 30");
		Assert.DoesNotContain("MeniPauza", o);
		o=Play("escape");
		Assert.Contains("MeniPauza: Prikazi", o);
		Assert.Equal("0 M", Txt("txtPGameScore"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Body().IsSleeping());
		// After the click, 160 frames cover the 150-frame countdown and 10 more, still too soon
		// for pause; 30 frames later it works.
		o=Play("frames 5", "click btnPlay", "frames 160", "click btnPause");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("MeniPauza: Prikazi", o);
		Assert.Contains("MeniPauza: Prikazi", Play("frames 30", "click btnPause"));
	}

	[Fact]
	public void ResumeCountsDownThenGivesBackTheVelocity() {
		StartGame();
		Play("up", "swing 5 0", "frames 30", "click btnPause", "frames 30");
		Vector3 paused=Body().transform.position;
		// Each digit holds for one real second, 50 frames of 0.02 s, so 25, 75 and 125 frames
		// after the click fall inside 3, 2 and 1, and 175 is past the end; until then the body
		// doesn't move.
		Play("click btnPlay", "frames 25");
		Assert.Equal("3", Txt("txtCountDown"));
		Play("frames 50");
		Assert.Equal("2", Txt("txtCountDown"));
		Play("frames 50");
		Assert.Equal("1", Txt("txtCountDown"));
		Assert.Equal(paused, Body().transform.position);
		Play("frames 50");
		Assert.Equal("", Txt("txtCountDown"));
		Assert.Equal(5, Body().velocity.x);
		Assert.True(Body().transform.position.x>paused.x);
	}

	[Fact]
	public void WallEndsTheGameOnceShowsTheScoreAndHomeShowsTheStatistics() {
		StartGame();
		// The later hits, one through Col_hips, find the game already over and end nothing more.
		string o=Play("frames 30", "hit item2", "hit wall", "hit wall Col_hips");
		Assert.Equal(1, Count(o, "Pet: tEnd"));
		Assert.Contains("Puff plays", o);
		Assert.Contains("sound: destroy", o);
		Assert.Contains("ad: interstitial 2", o);
		Assert.False(GameObject.Find("Mesh").renderer.enabled);
		Assert.Equal(0, Time.timeScale);
		o=Play("frames 30");
		Assert.Null(GameObject.Find("btnPause"));
		Assert.Equal("10 M", Txt("txtEndScore"));
		Assert.Equal("10 M", Txt("txtHighScore"));
		Assert.Contains("MeniEndScore: Prikazi", o);
		Assert.Contains("sound: gameOver", o);
		Assert.DoesNotContain("newHighScore", o);
		o=Play("frames 60", "click btnHome", "frames 3");
		Assert.Contains("sound: newHighScore", o);
		Assert.Equal("meni", Application.loadedLevelName);
		// The splash and its start interstitial come only once per run, so returning home shows
		// none.
		Assert.DoesNotContain("start interstitial", o);
		Assert.Equal("1", Txt("txtTotalGames"));
		Assert.Equal("1", Txt("txtItemsCollected"));
		Assert.Equal("10 M", Txt("txtHS"));
	}

	[Fact]
	public void GameOverStopsACountdownUnderWay() {
		StartGame();
		Play("frames 30", "click btnPause", "click btnPlay", "frames 10", "hit wall", "frames 200");
		Assert.Equal("", Txt("txtCountDown"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void StatisticsAddUpGamesAndTimes() {
		StartGame();
		// One frame of 3600 s makes the first game an hour long; in the second, one 100-s frame
		// holds about 5000 fixed steps of 0.0525 × 0.02, about 5.25 units, so 5 M, and the short
		// frames around them add under a second, 3700 s in all.
		Play("frames 1 3600", "hit wall", "frames 30", "click btnRestart", "frames 3", "frames 30", "down", "swing 0.0525 0", "frames 1 100", "hit wall", "frames 30", "click btnHome", "frames 3");
		Assert.Equal("2", Txt("txtTotalGames"));
		Assert.Equal("5 M", Txt("txtTotalDist"));
		Assert.Equal("01:01:40", Txt("txtTotalTime"));
		Assert.Equal("01:00:00", Txt("txtLongestPlayTime"));
	}

	[Fact]
	public void FpsCounterColoursBySpeed() {
		// Frames of 0.2 s give 1 / 0.2 = 5 FPS, shown red; 0.05 s gives 20, yellow; the default
		// 0.02 s gives 50, white.
		Play("frames 3", "click btnPlay", "frames 30 0.2");
		Text fps=GameObject.Find("txtFPS").GetComponent<Text>();
		Assert.Equal("5.00 FPS", fps.text);
		Assert.Equal(Color.red, fps.color);
		Play("frames 30 0.05");
		Assert.Equal("20.00 FPS", fps.text);
		Assert.Equal(Color.yellow, fps.color);
		Play("frames 60");
		Assert.Equal("50.00 FPS", fps.text);
		Assert.Equal(Color.white, fps.color);
	}
}
