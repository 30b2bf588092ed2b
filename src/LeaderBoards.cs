/*
 * Opens the Google Play leaderboard after reporting the saved Score value, or 0 when none is
 * stored, signing the user in first when needed.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderBoards : MonoBehaviour
{
    public void OnLeaderboardClicked()
    {
        if (Social.localUser.authenticated)
        {
            if ( PlayerPrefs.HasKey( "Score" ) )
            {
                Social.ReportScore(PlayerPrefs.GetInt("Score"), GPGSIds.leaderboard_leaderboard, (bool success1) => {

                });
            } else {
                Social.ReportScore(0, GPGSIds.leaderboard_leaderboard, (bool success1) => {

                });
            }
            // Shown right after the report call, without waiting for its empty callback.
            PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
        }
        else
        {
            // If sign-in fails, nothing is reported or shown.
            Social.localUser.Authenticate ((bool success) => {
                // The callback checks the user state rather than its success flag.
                if ( Social.localUser.authenticated )
                {
                    if ( PlayerPrefs.HasKey( "Score" ) )
                    {
                        Social.ReportScore(PlayerPrefs.GetInt("Score"), GPGSIds.leaderboard_leaderboard, (bool success1) => {

                        });
                    } else {
                        Social.ReportScore(0, GPGSIds.leaderboard_leaderboard, (bool success1) => {

                        });
                    }
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);
                }
            });
        }
    }
}
