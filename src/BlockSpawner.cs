/*
 * Drops blocks from just above the camera view at random x positions, sizes, rotations and speeds,
 * sometimes choosing a health block instead. The spawn interval shortens and the speed range rises
 * with spawns until their limits, and a block countdown keeps health blocks apart.
 */
using UnityEngine;

public class BlockSpawner : MonoBehaviour
{

    float spawnY, spawnX;
    public GameObject block, healthBlock;



    /// <summary>
    /// timeUntilSpawn is the live countdown; startTimeUntilSpawn is the interval it is reset to
    /// after each spawn.
    /// </summary>
    public float timeUntilSpawn, minSpawnTime, spawnTimeDecrease, startTimeUntilSpawn= 1.5f;

    public Vector2 minMaxSize, minMaxRotation, minMaxSpeed;

    public float maxSpeed, speedIncrease;

    public int minScoreToSpawnHealth, healthSpawnPossibility;

    public GameObject healthManager, scoreManager;

    public int startBlocksUntilHealthSpawns;

    int blocksUntilHealthSpawns;


    // Start is called before the first frame update
    void Start()
    {
        timeUntilSpawn = 2.9f;

        scoreManager = GameObject.Find("ScoreManager");

        healthManager = GameObject.Find("HealthManager");

        blocksUntilHealthSpawns = startBlocksUntilHealthSpawns;
    }

    // Update is called once per frame
    void Update()
    {

        // Edges are recomputed each frame from the orthographic camera: for size 5 and aspect 0.5,
        // blocks appear at y 7 and x between -2 and 2 after GetSpawnX's margin.
        spawnY = Camera.main.orthographicSize + 2;
        spawnX = Camera.main.orthographicSize * Camera.main.aspect;

        if (timeUntilSpawn < 0)
        {

            if (scoreManager.GetComponent<ScoreManager>().score >= minScoreToSpawnHealth && healthManager.GetComponent<PlayerHealth>().health < 3 && healthManager.GetComponent<PlayerHealth>().health > 0)
            {
                //Maybe spawn health

                int randomNum = Random.Range(0, healthSpawnPossibility);

                if (randomNum == 2 && blocksUntilHealthSpawns <= 0)
                {
                    SpawnHealthBlock();
                    blocksUntilHealthSpawns = startBlocksUntilHealthSpawns;
                }
                else
                {
                    SpawnBlock();
                }

            }
            else
            {
                SpawnBlock();
            }

            // The countdown also drops on the spawn that reset it, so the next gap is one block
            // shorter than the start value.
            blocksUntilHealthSpawns--;

            if (startTimeUntilSpawn > minSpawnTime)
            {

                // With start 1.5, minimum 0.5 and step 0.1, the interval falls by 0.1 per spawn
                // until it is under 1.0, then by 0.05 per spawn, and stops once it is no longer
                // above 0.5.
                if (startTimeUntilSpawn < minSpawnTime * 2f)
                {
                    startTimeUntilSpawn -= spawnTimeDecrease / 2f;
                } else
                {
                    startTimeUntilSpawn -= spawnTimeDecrease;
                }

                
            }

            timeUntilSpawn = startTimeUntilSpawn;
        }
        else
        {
            timeUntilSpawn -= Time.deltaTime;
        }
    }


   public void SpawnBlock()
    {
        float rot = Random.Range(minMaxRotation.x, minMaxRotation.y);

        GameObject newBlock = Instantiate(block, new Vector3(GetSpawnX(-spawnX, spawnX), spawnY, transform.position.z), Quaternion.Euler(0, 0, rot));

        newBlock.GetComponent<BlockMover>().speed = Random.Range(minMaxSpeed.x, minMaxSpeed.y);

        // The speed range shifts up after every ordinary spawn until its upper end reaches
        // maxSpeed; health blocks do not advance it.
        if (minMaxSpeed.y < maxSpeed)
        {
            minMaxSpeed.x += speedIncrease;
            minMaxSpeed.y += speedIncrease;
        }

        float scale = Random.Range(minMaxSize.x, minMaxSize.y);

        newBlock.transform.localScale = new Vector3(scale, scale, 1);
    }

    public void SpawnHealthBlock()
    {

        float rot = Random.Range(minMaxRotation.x, minMaxRotation.y);

        GameObject newBlock = Instantiate(healthBlock, new Vector3(GetSpawnX(-spawnX, spawnX), spawnY, transform.position.z), Quaternion.Euler(0, 0, rot));

        // Health blocks fall 25 percent faster and are drawn about 23 percent smaller than the
        // current ordinary range.
        newBlock.GetComponent<BlockMover>().speed = Random.Range(minMaxSpeed.x * 1.25f, minMaxSpeed.y * 1.25f);

        float scale = Random.Range(minMaxSize.x / 1.3f, minMaxSize.y / 1.3f);

        newBlock.transform.localScale = new Vector3(scale, scale, 1);

    }


    public float GetSpawnX(float minX, float maxX)
    {
        return Random.Range(minX + 0.5f, maxX - 0.5f);
    }
}
