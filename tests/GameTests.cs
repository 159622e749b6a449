/*
 * xUnit tests that drive the game scene through Program.Run commands and direct Engine.Frame
 * calls, then check the state line, component fields and what the stubs record, such as Animator
 * triggers and leaderboard bests. The constructor resets the static state each test depends on:
 * the loader, the next ad result and the random seed. It then loads scene 2 and keeps the spawner
 * and health. Parallel runs are off because the scene, Time and Random are static, so tests
 * running at once would share one scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game scene as the example lays it out.
public class GameTests
{
    BlockSpawner spawner;
    PlayerHealth health;

    public GameTests()
    {
        SceneManager.loader = Program.Load;
        Advertisement.next = ShowResult.Finished;
        Random.InitState(1);
        SceneManager.LoadScene(2);
        spawner = GameObject.Find("BlockSpawner").GetComponent<BlockSpawner>();
        health = GameObject.Find("HealthManager").GetComponent<PlayerHealth>();
    }

    /// <summary>
    /// Counts active blocks of one tag; prefabs are outside Engine.objects, so they never count.
    /// </summary>
    static BlockMover[] Blocks(string tag = "Block") => Object.FindObjectsOfType<BlockMover>().Where(b => b.tag == tag).ToArray();

    // Holds the spawner and starts a block at that height.
    void Drop(GameObject prefab, float y)
    {
        // A large timeUntilSpawn holds the spawner, and a fixed speed makes the copy's fall the
        // same each run.
        spawner.timeUntilSpawn = 1000;
        Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity).GetComponent<BlockMover>().speed = 5;
        Engine.Frame();
    }

    [Fact]
    public void BlocksSpawnAtTheTopInsideTheirRangesEverFaster()
    {
        // 2.84 s is 142 frames after the load's own frame; the first block must then appear within
        // five more.
        Program.Run("wait 2.84");
        Assert.Empty(Blocks());
        for (int frame = 0; frame < 5 && Blocks().Length == 0; frame++)
        {
            Engine.Frame();
        }
        BlockMover block = Blocks().Single();
        Assert.Equal(7, block.transform.position.y);
        // The view's half-width, 5 × 9/16 = 2.8125, less a 0.5 margin on each side.
        Assert.InRange(block.transform.position.x, -5 * 9f / 16 + 0.5f, 5 * 9f / 16 - 0.5f);
        Assert.InRange(block.transform.rotation.eulerAngles.z, -15, 15);
        Assert.InRange(block.speed, 5, 6);
        Assert.InRange(block.transform.localScale.x, 0.8f, 1.2f);
        Assert.Equal(1.4f, spawner.startTimeUntilSpawn, 4);
        spawner.startTimeUntilSpawn = 0.9f;
        // A timeUntilSpawn below zero makes the next frame spawn; SpawnHealthBlocks forces each of
        // its 40 spawns the same way.
        spawner.timeUntilSpawn = -1;
        Engine.Frame();
        Assert.Equal(0.85f, spawner.startTimeUntilSpawn, 4);
    }

    int SpawnHealthBlocks(int score, int lives)
    {
        GameObject.Find("ScoreManager").GetComponent<ScoreManager>().score = score;
        health.health = lives;
        for (int i = 0; i < 40; i++)
        {
            spawner.timeUntilSpawn = -1;
            Engine.Frame();
        }
        return Blocks("HealthBlock").Length;
    }

    [Fact]
    public void HealthBlocksComeOnlyFromTheMinimumScoreWithOneOrTwoLives()
    {
        // The four calls play 160 frames, enough for early blocks to fall from 7 to the ray at −5;
        // with the ray inactive the lives stay as set.
        GameObject.Find("DeathRay").SetActive(false);
        // Score 4 is below the minimum, 3 lives is full and 0 is none; only score 5 with 2 lives
        // gets health blocks.
        Assert.Equal(0, SpawnHealthBlocks(4, 2));
        Assert.Equal(0, SpawnHealthBlocks(5, 3));
        Assert.Equal(0, SpawnHealthBlocks(5, 0));
        Assert.NotEqual(0, SpawnHealthBlocks(5, 2));
    }

    [Fact]
    public void OnlyABlockReachingTheDeathRayCostsALifeAndBlocksGoAfterThreeSeconds()
    {
        Drop(spawner.block, -3);
        Drop(spawner.healthBlock, -3);
        // One heart is gone though both blocks still exist, so only the plain block cost a life.
        Assert.Contains("hearts=full,full,empty blocks=2", Program.Run("wait 2.9"));
        Assert.Contains("blocks=0", Program.Run("wait 0.2"));
    }

    [Fact]
    public void TapsScoreAndLeaveEffectsThatGoAfterTheirSecondsWhileLivesLast()
    {
        Drop(spawner.block, 0);
        Drop(spawner.healthBlock, 0);
        health.health = 2;
        Assert.Equal("scene=2 score=1 hearts=full,full,empty blocks=1 panel=none", Program.Run("tap"));
        // The plain tap scored 1; the health tap adds 3 and restores a heart, 2 lives to 3.
        Assert.Equal("scene=2 score=4 hearts=full,full,full blocks=0 panel=none", Program.Run("tap health"));
        Assert.Equal(4, Object.FindObjectsOfType<ParticleDestroyer>().Length);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), sound => Assert.InRange(sound.pitch, 0.8f, 1.2f));
        // Two distinct pitches show each sound copy got its own AudioSource.
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Select(sound => sound.pitch).Distinct().Count());
        Program.Run("wait 1.1");
        Assert.Empty(Object.FindObjectsOfType<ParticleDestroyer>());
        Drop(spawner.block, 0);
        health.health = 0;
        // At 0 lives a tap does nothing: the score stays 4 and the block remains.
        Assert.Equal("scene=2 score=4 hearts=empty,empty,empty blocks=1 panel=none", Program.Run("tap"));
    }

    [Fact]
    public void HeartsFollowTheLives()
    {
        string[] hearts = { "empty,empty,empty", "full,empty,empty", "full,full,empty", "full,full,full" };
        for (health.health = 3; health.health >= 0; health.health--)
        {
            Assert.Contains("hearts=" + hearts[health.health], Program.Run("wait 0.02"));
        }
    }

    [Fact]
    public void OnlyAWatchedAdContinuesTheGame()
    {
        health.health = 1;
        // With one life, 5.5 s lets a spawned block reach the death ray, and losing the last life
        // opens the continue panel.
        Assert.EndsWith("panel=continue", Program.Run("wait 5.5"));
        Program.Run("ad none");
        Program.Run("click ContinueGame");
        Assert.Equal("AdFailed", GameObject.Find("AdManager").GetComponent<AdvertisementManager>().anim.triggers.Single());
        Assert.Equal(0, health.health);
        Program.Run("ad skipped");
        Program.Run("click ContinueGame");
        // A skipped ad leaves the panel up and, after 3.1 s, still no blocks, so spawning stays
        // held.
        Assert.Equal("scene=2 score=0 hearts=empty,empty,empty blocks=0 panel=continue", Program.Run("wait 3.1"));
        Program.Run("ad finished");
        Assert.Equal("scene=2 score=0 hearts=full,full,full blocks=0 panel=none", Program.Run("click ContinueGame"));
        Assert.Contains("blocks=1", Program.Run("wait 1.5"));
    }

    [Fact]
    public void GameOverPostsTheScoreAndStaysOver()
    {
        GameObject.Find("ScoreManager").GetComponent<ScoreManager>().score = 7;
        health.health = 1;
        Program.Run("wait 5.5");
        Assert.EndsWith("panel=gameover", Program.Run("click DontContinueGame"));
        Assert.Equal(7, Leaderboards.best["YOUR_LEADERBOARD_ID"]);
        Assert.EndsWith("panel=gameover", Program.Run("wait 10"));
        // Blocks keep costing lives after game over, yet the panel stays on gameover.
        Assert.True(health.health < -1);
    }

    [Fact]
    public void MenusLeadToTheirScenesAndQuit()
    {
        SceneManager.LoadScene(0);
        Assert.StartsWith("scene=2 ", Program.Run("click PlayGameStart"));
        Assert.Equal("scene=1", Program.Run("click GoToMainMenu"));
        Assert.StartsWith("scene=2 ", Program.Run("click PlayGame"));
        Program.Run("click QuitGame");
        Assert.True(Application.quitRequested);
    }
}
