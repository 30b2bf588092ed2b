/*
 * Sets up Google Play Games with a default configuration, turns on its debug logging, and
 * activates it as the platform behind Unity's Social API.
 */
using UnityEngine;

public class GPGInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder ().Build ();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
    }
}
