/*
 * Handles a tap or click on a falling block: while the player still has health, it spawns an
 * explosion and a sound prefab at the block, awards points and removes the block.
 */
using UnityEngine;

public class BlockDestroyer : MonoBehaviour
{

    public GameObject explosionParticle;

    public GameObject healthManager;

    GameObject scoreManager;

    public bool isHealthBlock = true;

    public GameObject blockDestroyedSound;

    // Start is called before the first frame update
    void Start()
    {
        healthManager = GameObject.Find("HealthManager");
        scoreManager = GameObject.Find("ScoreManager");
    }

    /// <summary>
    /// OnMouseDown needs a collider on this object; taps after health reaches zero are ignored.
    /// </summary>
    private void OnMouseDown()
    {

        if (healthManager.GetComponent<PlayerHealth>().health > 0)
        {

            // Health blocks give three points and one extra health; ordinary blocks give one
            // point.
            if (isHealthBlock)
            {
                scoreManager.GetComponent<ScoreManager>().UpdateScore(3);

                Instantiate(explosionParticle, transform.position, Quaternion.identity);

                healthManager.GetComponent<PlayerHealth>().health += 1;

                Instantiate(blockDestroyedSound, transform.position, Quaternion.identity);

                Destroy(gameObject);
            }
            else
            {
                Instantiate(explosionParticle, transform.position, Quaternion.identity);

                scoreManager.GetComponent<ScoreManager>().UpdateScore(1);

                Instantiate(blockDestroyedSound, transform.position, Quaternion.identity);

                Destroy(gameObject);
            }

        }

    }

}
