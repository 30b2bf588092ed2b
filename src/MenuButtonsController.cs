/*
 * Drives the main menu: it slides two buttons into place on start, loads the game scene, opens the
 * store listing, and shows the leaderboard, signing in first if needed.
 */
using UnityEngine;
using DG.Tweening;
using GooglePlayGames;

public class MenuButtonsController : MonoBehaviour
{
    public GameObject startButton;
    public GameObject otherGamesButton;

    // Use this for initialization
    private void Start ()
    {
        float timeScale = Time.timeScale;
        // Duration follows the time scale at start: 2 seconds at scale 1, none at scale 0.
        startButton.GetComponent<RectTransform>().DOAnchorPos(new Vector2(475, 160), 2 * timeScale).SetEase(Ease.InOutElastic);
        otherGamesButton.GetComponent<RectTransform>().DOAnchorPos(new Vector2(600, -70), 2 * timeScale).SetEase(Ease.InOutElastic);
    }

    public void OnStartGameClicked()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("_Main");
    }

    public void OnOpenPressed()
    {
        Application.OpenURL("market://search?q=pub:Sample+Studio");
    }

    public void OnLeaderboardClicked()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
        }
        else
        {
            // Shows the board only if sign-in leaves the user authenticated; otherwise the click
            // does nothing.
            Social.localUser.Authenticate ((bool success) => {
                if ( Social.localUser.authenticated )
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
                }
            });
        }
    }
}
