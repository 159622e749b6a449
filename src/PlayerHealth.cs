using UnityEngine;

public class PlayerHealth : MonoBehaviour
{

    public int health = 3;

    public GameObject continuePanel, gameOverPanel;

    GameObject blockSpawner, scoreManager;

    // Start is called before the first frame update
    void Start()
    {
        blockSpawner = GameObject.Find("BlockSpawner");

        scoreManager = GameObject.Find("ScoreManager");
    }

    public int GetHealth()
    {
        return health;
    }

    public void DecreaseHealth()
    {
        health -= 1;

        // Only the last life opens the panel: after the game is over, health is already below 1.
        if (health == 0)
        {
            continuePanel.SetActive(true);
        }
    }

    public void ContinueGame()
    {
        health = 3;

        continuePanel.SetActive(false);

        // Ends the hold that ButtonManager.ContinueGame put on spawning while the ad ran.
        BlockSpawner spawner = blockSpawner.GetComponent<BlockSpawner>();
        spawner.timeUntilSpawn = spawner.startTimeUntilSpawn;
    }

    public void GameOver()
    {
        continuePanel.SetActive(false);

        gameOverPanel.SetActive(true);

        GoogleLeaderboards.UpdateLeaderboards(scoreManager.GetComponent<ScoreManager>().score);
    }

}
