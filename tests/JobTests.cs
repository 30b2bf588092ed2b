/*
 * Checks each game script's job through the scenes that Scenes builds, one xUnit test per job.
 * xUnit makes a new instance for each test, so the constructor gives each one a fresh run: it
 * clears the stubs' static state and the scripts' singletons, captures console output in a
 * StringWriter, and loads the menu with one frame played. Helpers find components in play, the
 * obstacles in use and how many times a leaderboard was shown.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the scripts as the example's scenes join them; each is a new run on the menu.
public class JobTests
{
	private readonly StringWriter output = new();

	public JobTests()
	{
		PlayerLoop.Reset();
		// These statics outlive a test; left set, they would hold objects from the previous run.
		BackAudio.instance = null;
		FlurryServiceScript.instance = null;
		FlurryAgent.Instance.onEndSession();
		// All that the scripts and stubs print lands in output, which Boards and several asserts
		// read.
		Console.SetOut(output);
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		// One frame so every menu script gets its Start before a test acts.
		Scenes.Play(0.1);
	}

	private static void StartGame()
	{
		Scenes.menuButtons.OnStartGameClicked();
		Scenes.Play(0.1);
	}

	/// <summary>
	/// Prefabs are out of objects, so only copies in play count.
	/// </summary>
	private static T[] InPlay<T>() => PlayerLoop.objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

	// The obstacles not parked at local z -10000.
	private static Transform[] Obstacles() => InPlay<CubeMover>().Select(c => c.transform).Where(t => t.localPosition.z != -10000).ToArray();

	/// <summary>
	/// Splitting on the shown board's text gives one piece more than its count: two boards shown
	/// give 3 pieces, so 2.
	/// </summary>
	private int Boards() => output.ToString().Split("Leaderboard " + GPGSIds.leaderboard_leaderboard).Length - 1;

	[Fact]
	public void MusicPlaysOnceAcrossScenesAndFollowsTheApp()
	{
		var music = BackAudio.instance.GetComponent<AudioSource>();
		StartGame();
		// Compares against the instance taken before the load: still exactly one BackAudio in
		// play, and the same one.
		Assert.Equal(new[] { BackAudio.instance }, InPlay<BackAudio>());
		Assert.True(music.isPlaying);
		PlayerLoop.SendToAll("OnApplicationPause", true);
		Assert.False(music.isPlaying);
		PlayerLoop.SendToAll("OnApplicationPause", false);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void AnalyticsSessionFollowsTheAppAndTheScreenNeverSleeps()
	{
		var first = FlurryServiceScript.instance;
		Assert.True(FlurryAgent.Instance.sessionOpen);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		PlayerLoop.SendToAll("OnApplicationPause", true);
		Assert.False(FlurryAgent.Instance.sessionOpen);
		PlayerLoop.SendToAll("OnApplicationPause", false);
		first.LogFlurryEvent("Crash");
		Assert.True(FlurryAgent.Instance.sessionOpen);
		Assert.Contains("Analytics event Crash", output.ToString());
		SceneManager.LoadScene("Menu");
		Scenes.Play(0.1);
		Assert.Equal(new[] { first }, InPlay<FlurryServiceScript>());
		PlayerLoop.SendToAll("OnApplicationQuit");
		Assert.False(FlurryAgent.Instance.sessionOpen);
	}

	[Fact]
	public void SignInSetUpActivatesThePlatform()
	{
		Assert.IsType<PlayGamesPlatform>(Social.Active);
	}

	[Fact]
	public void MenuButtonsSlideInOverTwoSeconds()
	{
		var start = Scenes.menuButtons.startButton.GetComponent<RectTransform>();
		Scenes.Play(2);
		// Both moves are over after 20 frames: the start button goes from y -400 to 160, the other
		// games button from x 1200 to 600.
		Assert.Equal(new Vector2(475, 160), start.anchoredPosition);
		Assert.Equal(new Vector2(600, -70), Scenes.menuButtons.otherGamesButton.GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void StartGameLoadsTheMainScene()
	{
		var menuButtons = Scenes.menuButtons.gameObject;
		StartGame();
		Assert.DoesNotContain(menuButtons, PlayerLoop.objects);
		Assert.Contains(Scenes.jet, PlayerLoop.objects);
	}

	[Fact]
	public void OtherGamesOpenTheStoreSearches()
	{
		Scenes.menuButtons.OnOpenPressed();
		StartGame();
		Scenes.otherGames.OnOpenPressed();
		Assert.Contains("Opens market://search?q=pub:Sample+Studio", output.ToString());
		Assert.Contains("Opens market://search?q=pub:Example+Works", output.ToString());
	}

	[Fact]
	public void MenuLeaderboardSignsInAndShowsTheBoardUnlessSignInIsRefused()
	{
		PlayGamesPlatform.Instance.localUser.refusesSignIn = true;
		Scenes.menuButtons.OnLeaderboardClicked();
		Assert.Equal(0, Boards());
		PlayGamesPlatform.Instance.localUser.refusesSignIn = false;
		Scenes.menuButtons.OnLeaderboardClicked();
		Assert.True(Social.localUser.authenticated);
		Scenes.menuButtons.OnLeaderboardClicked();
		Assert.Equal(2, Boards());
	}

	[Fact]
	public void MenuAirplaneBobsAfterFiveSeconds()
	{
		var animator = Scenes.menuAirplane.GetComponent<Animator>();
		// 48 frames keep the animator on; the next 2 reach 5 s, when it is turned off.
		Scenes.Play(4.8);
		Assert.True(animator.enabled);
		Scenes.Play(0.2);
		Assert.False(animator.enabled);
		// Thirty samples, one per 0.1 s, cover the low and high points near -0.6 and -0.1.
		var heights = Enumerable.Range(0, 30).Select(frame => { Scenes.Play(0.1); return Scenes.menuAirplane.transform.position.y; }).ToArray();
		Assert.InRange(heights.Min(), -0.61f, -0.59f);
		Assert.InRange(heights.Max(), -0.11f, -0.09f);
	}

	[Fact]
	public void RearSectionJumpsAheadWithNewObstacles()
	{
		StartGame();
		var sections = PlayerLoop.objects.Select(o => o.transform).Where(t => t.parent == Scenes.track.transform).ToArray();
		var cubes = Obstacles();
		Assert.Equal(30, cubes.Length);
		// 3 sections × 5 lines × 2 obstacles gives 30, each starting 4000 above or below its line.
		Assert.All(cubes, cube => Assert.Equal(4000, Math.Abs(cube.localPosition.y)));
		for (int ahead = 3500; ahead < 23500; ahead += 1000)
		{
			// Each jump puts the jet 1999 behind the next front: for ahead 3500 the jet stands at
			// 1501 and the sections must end at 1500, 2500 and 3500.
			Scenes.jet.transform.localPosition = new Vector3(0, 0, ahead - 1999);
			Scenes.Play(0.1);
			Assert.Equal(new float[] { ahead - 2000, ahead - 1000, ahead }, sections.Select(s => s.position.z).Order());
			var moved = Obstacles().Where(o => o.parent.position.z == ahead).ToArray();
			// The 5 lines of 2 obstacles in the front section.
			Assert.Equal(10, moved.Length);
			Assert.All(moved, o => Assert.InRange(Math.Abs(o.localPosition.y), 3900, 4000));
			Assert.All(moved, o => Assert.Equal(!cubes.Contains(o) && o.localPosition.y > 0 ? 180 : 0, o.localRotation.eulerAngles.x));
		}
	}

	[Fact]
	public void ObstaclesSlideTowardZeroOnlyOnceTheJetIsWithin3000()
	{
		StartGame();
		// From 5000 behind, the obstacles keep their full 4000 offset.
		Scenes.jet.transform.localPosition = new Vector3(0, 0, -5000);
		Scenes.Play(1);
		Assert.All(Obstacles(), o => Assert.Equal(4000, Math.Abs(o.localPosition.y)));
		Scenes.jet.transform.localPosition = new Vector3(0, 0, -2000);
		Scenes.Play(1);
		// Only obstacles close to the jet have started moving; those beyond z 2000 still wait.
		Assert.All(Obstacles().Where(o => o.position.z < 1000), o => Assert.InRange(Math.Abs(o.localPosition.y), 3000, 3900));
		Assert.All(Obstacles().Where(o => o.position.z > 2000), o => Assert.Equal(4000, Math.Abs(o.localPosition.y)));
	}

	[Fact]
	public void RocketFliesOnlyOnceFired()
	{
		StartGame();
		Scenes.Play(1);
		Assert.Equal(0, Scenes.rocket.transform.position.z);
		Scenes.fireButton.OnFireRocket();
		Scenes.Play(1);
		Assert.InRange(Scenes.rocket.transform.position.z, 399, 401);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeRestoresTheScaleReadAtStart()
	{
		// Set before the main scene is built, so the scale read there is 0.5 and resume must bring
		// that back, not 1.
		Time.timeScale = 0.5f;
		StartGame();
		var engine = Scenes.jet.GetComponent<AudioSource>();
		Scenes.pauseButton.OnPausePressed();
		Assert.True(Scenes.restart.activeSelf && Scenes.menu.activeSelf && !engine.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Scenes.pauseButton.OnPausePressed();
		Assert.False(Scenes.restart.activeSelf || Scenes.menu.activeSelf || !engine.isPlaying);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void CrashOfThePlayerEndsTheGameAndFreezesTimeThreeSecondsLater()
	{
		StartGame();
		var obstacle = InPlay<GameOver>()[0].gameObject;
		// A rocket's collider is not the player, so over 4 s nothing may change.
		obstacle.SendMessage("OnCollisionEnter", new Collision { collider = Scenes.rocket.AddComponent<Collider>() });
		Scenes.Play(4);
		Assert.False(Scenes.wasted.activeSelf || Scenes.restart.activeSelf || Time.timeScale == 0);
		obstacle.SendMessage("OnCollisionEnter", new Collision { collider = Scenes.jet.GetComponent<Collider>() });
		float z = Scenes.jet.transform.position.z;
		// 29 frames stay short of 3 s: the jet no longer moves and the end screen shows, but time
		// still runs.
		Scenes.Play(2.9);
		Assert.Equal(z, Scenes.jet.transform.position.z);
		Assert.All(new[] { Scenes.restart, Scenes.menu, Scenes.pause, Scenes.wasted }, o => Assert.True(o.activeSelf));
		Assert.True(Scenes.wasted.GetComponentInParent<Image>().raycastTarget);
		Assert.Equal(1, Time.timeScale);
		// Two more frames pass 3 s, and time stops.
		Scenes.Play(0.2);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameLeaderboardReportsTheStoredScoreOrZeroAndShowsTheBoard()
	{
		StartGame();
		var platform = PlayGamesPlatform.Instance;
		// While sign-in is refused, no score reaches the platform.
		platform.localUser.refusesSignIn = true;
		Scenes.leaderBoards.OnLeaderboardClicked();
		Assert.Empty(platform.bestScores);
		platform.localUser.refusesSignIn = false;
		Scenes.leaderBoards.OnLeaderboardClicked();
		// Signed in with no Score pref, GetInt gives 0 and that is what gets reported.
		Assert.Equal(0, platform.bestScores[GPGSIds.leaderboard_leaderboard]);
		PlayerPrefs.SetInt("Score", 42);
		Scenes.leaderBoards.OnLeaderboardClicked();
		Assert.Equal(2, Boards());
		// The last line printed is the board, showing the 42 kept as best.
		Assert.EndsWith("best score 42" + Environment.NewLine, output.ToString());
	}
}
