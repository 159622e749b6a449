/*
 * Plays Unity Ads placements: a rewarded video whose full viewing resumes play through the
 * PlayerHealth found on the HealthManager object, and a plain video with no reward. Each Show call
 * passes a result callback, and only the rewarded callback does more than log.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementManager : MonoBehaviour
{

    GameObject healthManager;

    public Animator anim;




    // Start is called before the first frame update
    void Start()
    {
        healthManager = GameObject.Find("HealthManager");
    }

    /// <summary>
    /// When the rewarded placement is not ready, nothing is shown and the animator's AdFailed
    /// trigger fires instead, so the player still gets feedback.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        } else
        {
            anim.SetTrigger("AdFailed");
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view calls ContinueGame; skipped or failed views leave the game
            // where it stopped.
            case ShowResult.Finished:
                Debug.Log("The rewarded ad was successfully shown.");
                healthManager.GetComponent<PlayerHealth>().ContinueGame();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void ShowAd()
    {
        // If the placement is not ready this does nothing, so callers carry on without waiting.
        if (Advertisement.IsReady("video")){

            var options = new ShowOptions { resultCallback = HandleShowAdResult };
            Advertisement.Show("video", options);
        }
    }

    void HandleShowAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
