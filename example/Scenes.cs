/*
 * Builds the menu and main scenes in code, wiring each script's fields by hand, and keeps the
 * objects that the program and tests reach in static fields. Register hands the two builders to
 * SceneManager, which runs one on each LoadScene after clearing what was in play, so the fields
 * then point at the new objects. Play advances PlayerLoop in fixed frames of 0.1 s.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Aeroplane;

// The host's part: builds the two scenes wired as their scene files hold them, and plays frames.
public static class Scenes
{
	public static MenuButtonsController menuButtons;
	public static GameObject menuAirplane, jet, rocket, restart, menu, pause, wasted;
	public static PlanesChanger track;
	public static FireNewRocket fireButton;
	public static PauseScript pauseButton;
	public static LeaderBoards leaderBoards;
	public static OpenOtherGames otherGames;

	public static void Register()
	{
		// LoadScene looks the name up here, so an unregistered name throws KeyNotFoundException.
		SceneManager.scenes["Menu"] = BuildMenu;
		SceneManager.scenes["_Main"] = BuildMain;
	}

	// Frames of a tenth of a second.
	public static void Play(double seconds)
	{
		// Math.Round rounds halves to even: 1.5 s gives 15 frames and 2.9 s gives 29, but 0.05 s
		// gives Round(0.5) = 0, so no frame at all.
		for (int frame = 0; frame < Math.Round(seconds * 10); ++frame)
		{
			PlayerLoop.Frame(0.1f);
		}
	}

	private static void BuildMenu()
	{
		AddMusic();
		new GameObject().AddComponent<FlurryServiceScript>();
		new GameObject().AddComponent<GPGInit>();
		menuButtons = new GameObject().AddComponent<MenuButtonsController>();
		menuButtons.startButton = Button(475, -400);
		menuButtons.otherGamesButton = Button(1200, -70);
		menuAirplane = new GameObject();
		menuAirplane.transform.localPosition = new Vector3(0, -0.6f, 0);
		menuAirplane.AddComponent<Animator>();
		menuAirplane.AddComponent<MenuAirplaneScript>();
	}

	private static void BuildMain()
	{
		AddMusic();
		jet = new GameObject { tag = "Player" };
		jet.AddComponent<Collider>();
		jet.AddComponent<AudioSource>();
		var controller = jet.AddComponent<AeroplaneController>();
		controller.speed = 200;
		// Restart and menu start hidden at the root; wasted hangs under a panel with an Image,
		// which GetComponentInParent finds from wasted.
		restart = Hidden(null);
		menu = Hidden(null);
		var panel = new GameObject();
		panel.AddComponent<Image>();
		wasted = Hidden(panel.transform);
		pause = new GameObject();
		pauseButton = pause.AddComponent<PauseScript>();
		pauseButton.restart = restart;
		pauseButton.menu = menu;
		// The engine sound sits on the jet, so AeroplaneAudio's GetComponent<AudioSource> finds
		// the source added above.
		pauseButton.aa = jet.AddComponent<AeroplaneAudio>();
		track = new GameObject().AddComponent<PlanesChanger>();
		track.jet = jet;
		// Must follow the lines above: Obstacle copies restart, menu, pause and wasted into each
		// GameOver, so they have to exist first.
		track.cubePrefab = Obstacle(controller);
		track.conePrefab = Obstacle(controller);
		track.planePrefab = Prefab();
		// 3 sections × 5 lines × 2 obstacles gives 30 obstacles, the count the tests expect.
		track.coubesInLine = 2;
		track.linesCount = 5;
		track.planesCount = 3;
		track.planeWidth = 1000;
		rocket = new GameObject();
		rocket.AddComponent<PushRocket>().speed = 400;
		fireButton = new GameObject().AddComponent<FireNewRocket>();
		fireButton.rocket = rocket;
		leaderBoards = new GameObject().AddComponent<LeaderBoards>();
		otherGames = new GameObject().AddComponent<OpenOtherGames>();
	}

	private static void AddMusic()
	{
		var music = new GameObject();
		music.AddComponent<AudioSource>();
		music.AddComponent<BackAudio>();
	}

	private static GameObject Button(float x, float y)
	{
		var button = new GameObject();
		button.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return button;
	}

	private static GameObject Hidden(Transform parent)
	{
		var hidden = new GameObject();
		hidden.transform.parent = parent;
		// PlayerLoop skips inactive objects, so their scripts get no Start or Update until shown.
		hidden.SetActive(false);
		return hidden;
	}

	// A prefab is an asset, out of play, that Instantiate copies.
	private static GameObject Prefab()
	{
		var prefab = new GameObject();
		// Out of the objects list it gets no Start or Update and no query over objects sees it;
		// each Instantiate copy goes back in through the GameObject constructor.
		PlayerLoop.objects.Remove(prefab);
		return prefab;
	}

	private static GameObject Obstacle(AeroplaneController controller)
	{
		var obstacle = Prefab();
		obstacle.AddComponent<CubeMover>();
		var gameOver = obstacle.AddComponent<GameOver>();
		gameOver.ac = controller;
		gameOver.restart = restart;
		gameOver.menu = menu;
		gameOver.pause = pause;
		gameOver.wasted = wasted;
		return obstacle;
	}
}
