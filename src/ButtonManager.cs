/*
 * Handles UI buttons: loading scenes by build index, quitting, and the continue-or-end choice
 * after losing, which pauses spawning and asks the AdvertisementManager for a rewarded ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{

    public GameObject healthManager;

    GameObject adManager;


    GameObject blockSpawner;

    // Start is called before the first frame update
    public void Start()
    {
        blockSpawner = GameObject.Find("BlockSpawner");

        adManager = GameObject.Find("AdManager");

        healthManager = GameObject.Find("HealthManager");
    }

    public void PlayGame()
    {

        // Range(0, 5) gives 0 to 4, so one play in five shows the plain video ad before the scene
        // loads.
        int randomNum = Random.Range(0, 5);

        if (randomNum == 3)
        {
            adManager.GetComponent<AdvertisementManager>().ShowAd();
        }

        SceneManager.LoadScene(2);
    }

    public void PlayGameStart()
    {
        SceneManager.LoadScene(2);
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(1);
    }

    public void ContinueGame()
    {
        // Pushes the spawn countdown about 300000 seconds out so no blocks fall while the rewarded
        // ad is offered.
        blockSpawner.GetComponent<BlockSpawner>().timeUntilSpawn = 300000;

        adManager.GetComponent<AdvertisementManager>().ShowRewardedAd();
    }

    public void DontContinueGame()
    {
        healthManager.GetComponent<PlayerHealth>().GameOver();
    }

    public void QuitGame()
    {
        Application.Quit();
    }


}
