/*
 * Reports scores to a Google Play Games leaderboard through Unity's Social API and opens that
 * leaderboard's UI; the report result is only logged.
 */
using UnityEngine;

using GooglePlayGames;

public class GoogleLeaderboards : MonoBehaviour
{
    public static void UpdateLeaderboards(long newScore)
    {



        Social.ReportScore(newScore, "YOUR_LEADERBOARD_ID", (bool success) => {

            if (success)
            {
                Debug.Log("Posted new score");
            }
            else
            {
                Debug.Log("Score posting failed");
            }
        });

    }

    public void ShowLeaderBoardUI()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    
}
