/*
 * Runs one scripted session through the stubs: it registers and loads the menu, advances time with
 * Scenes.Play, calls button handlers and app messages directly, and prints a line through Show
 * after each step. Show adds how many music sources are playing and the current time scale. Track
 * and Buttons read Scenes fields that only BuildMain fills, so they are first called after the
 * start tap.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does Unity's part: loads the menu, plays frames and taps buttons, and after each step writes one
// line of what the game shows.
Scenes.Register();
SceneManager.LoadScene("Menu");
// Sixty frames of 0.1 s; the first of them runs each menu script's Start.
Scenes.Play(6);
Show("Menu, 6 s", $"buttons at {Anchor(Scenes.menuButtons.startButton)} and {Anchor(Scenes.menuButtons.otherGamesButton)}, "
	+ $"airplane animator on {Scenes.menuAirplane.GetComponent<Animator>().enabled}, y {Scenes.menuAirplane.transform.position.y:0.00}");
Scenes.Play(1.5);
Show("Menu, 7.5 s", $"airplane y {Scenes.menuAirplane.transform.position.y:0.00}");
// Buttons are tapped by calling their handlers directly; no input system stands between.
Scenes.menuButtons.OnLeaderboardClicked();
Scenes.menuButtons.OnOpenPressed();
Scenes.menuButtons.OnStartGameClicked();
Scenes.Play(0.1);
Show("Started", Track());
Scenes.Play(13);
Show("Flown 13 s", Track());
Scenes.fireButton.OnFireRocket();
Scenes.Play(1);
Show("Fired 1 s ago", $"rocket at {Scenes.rocket.transform.position}");
Scenes.pauseButton.OnPausePressed();
Scenes.Play(1);
Show("Paused 1 s", Buttons());
Scenes.pauseButton.OnPausePressed();
Scenes.Play(1);
Show("Resumed 1 s", Buttons());
// Hands the first object in play that carries GameOver a collision whose collider is the jet's, as
// the physics engine would on contact.
PlayerLoop.objects.First(o => o.GetComponent<GameOver>() != null).SendMessage("OnCollisionEnter", new Collision { collider = Scenes.jet.GetComponent<Collider>() });
Scenes.Play(4);
Show("Crashed 4 s ago", Buttons() + $", wasted {Scenes.wasted.activeSelf}");
Scenes.leaderBoards.OnLeaderboardClicked();
Scenes.otherGames.OnOpenPressed();
PlayerLoop.SendToAll("OnApplicationPause", true);
Show("App", "paused");
PlayerLoop.SendToAll("OnApplicationPause", false);
Show("App", "resumed");
PlayerLoop.SendToAll("OnApplicationQuit");
Show("App", "quit");

void Show(string step, string what)
{
	// Counts objects with BackAudio whose AudioSource is playing, so more than one music object in
	// play shows above 1.
	int music = PlayerLoop.objects.Count(o => o.GetComponent<BackAudio>() != null && o.GetComponent<AudioSource>().isPlaying);
	Console.WriteLine($"{step}: {what}; music playing {music}, timeScale {Time.timeScale}");
}

string Anchor(GameObject button) => button.GetComponent<RectTransform>().anchoredPosition.ToString();

string Track() => $"jet at {Scenes.jet.transform.position}, sections at "
	+ string.Join(", ", PlayerLoop.objects.Where(o => o.transform.parent == Scenes.track.transform).Select(o => o.transform.position.z).Order())
	+ $", highest obstacle {PlayerLoop.objects.Where(o => o.GetComponent<CubeMover>() != null).Max(o => Math.Abs(o.transform.localPosition.y)):0}";

string Buttons() => $"jet at {Scenes.jet.transform.position}, restart {Scenes.restart.activeSelf}, menu {Scenes.menu.activeSelf}, "
	+ $"engine sound {Scenes.jet.GetComponent<AudioSource>().isPlaying}";
