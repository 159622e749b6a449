// Console example: does the engine's part for the game in src/. It lays out the scenes, plays the
// frames, and turns the typed commands into the player's taps and button presses.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // SceneManager.LoadScene calls loader, so it must be set before the first load.
        SceneManager.loader = Load;
        // Scene 0 is laid out and its first frame played before any command is read.
        SceneManager.LoadScene(0);
        string line;
        // The loop stops at end of input, where ReadLine gives null, or after Application.Quit;
        // the quit command's own state line still prints.
        while (!Application.quitRequested && (line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine(Run(line));
        }
    }

    // Runs one command and returns the state line. A tap or a press lands in a frame, which plays.
    public static string Run(string line)
    {
        // Runs of spaces give no empty words; a blank line gives none, so FirstOrDefault yields
        // null and the default case reports it.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become whole frames: "wait 2.84" with deltaTime 0.02 gives 142 frames,
                // and under half a frame gives none.
                for (int frames = (int)System.Math.Round(float.Parse(words[1]) / Time.deltaTime); frames > 0; frames--)
                {
                    Engine.Frame();
                }
                break;
            case "tap":
                string tag = words.Length > 1 && words[1] == "health" ? "HealthBlock" : "Block";
                // Only blocks below y = orthographicSize, the top edge of a camera at the origin,
                // count, so blocks still above the view can't be tapped; the lowest is the one
                // nearest the death ray.
                BlockMover lowest = Object.FindObjectsOfType<BlockMover>().Where(b => b.tag == tag && b.transform.position.y < Camera.main.orthographicSize).OrderBy(b => b.transform.position.y).FirstOrDefault();
                if (lowest == null)
                {
                    System.Console.WriteLine("No block to tap.");
                }
                // The frame after the tap lets its effects play out before the state line is read.
                lowest?.gameObject.SendMessage("OnMouseDown");
                Engine.Frame();
                break;
            case "click":
                // Each button name goes to both managers; one without that method ignores it, so a
                // name only needs to exist on one.
                foreach (GameObject buttons in new[] { GameObject.Find("ButtonManager"), GameObject.Find("GoogleLeaderboards") })
                {
                    buttons.SendMessage(words[1]);
                }
                Engine.Frame();
                break;
            case "ad":
                // "none" means no ad is ready; other words parse case-insensitively, so "skipped"
                // gives ShowResult.Skipped, and an unknown word throws.
                Advertisement.next = words[1] == "none" ? null : System.Enum.Parse<ShowResult>(words[1], true);
                break;
            case "seed":
                Random.InitState(int.Parse(words[1]));
                break;
            default:
                System.Console.WriteLine("Unknown command: " + line);
                break;
        }
        // Only scene 2 has the objects read below; other scenes report just their index.
        if (SceneManager.buildIndex != 2)
        {
            return "scene=" + SceneManager.buildIndex;
        }
        GameObject healthManager = GameObject.Find("HealthManager");
        PlayerHealth health = healthManager.GetComponent<PlayerHealth>();
        // One name per heart image in order, "full" or "empty" as LoadGame names the sprites.
        string hearts = string.Join(",", healthManager.GetComponent<HealthUIManager>().healthImages.Select(i => i.sprite.name));
        string panel = health.continuePanel.activeSelf ? "continue" : health.gameOverPanel.activeSelf ? "gameover" : "none";
        return $"scene=2 score={GameObject.Find("ScoreManager").GetComponent<ScoreManager>().score} hearts={hearts} blocks={Object.FindObjectsOfType<BlockMover>().Length} panel={panel}";
    }

    // Lays out the scene of that build index, as the engine loads it, and plays its first frame.
    public static void Load(int scene)
    {
        new GameObject("ButtonManager").AddComponent<ButtonManager>();
        new GameObject("GoogleLeaderboards").AddComponent<GoogleLeaderboards>();
        AdvertisementManager ads = scene > 0 ? new GameObject("AdManager").AddComponent<AdvertisementManager>() : null;
        if (scene == 2)
        {
            LoadGame(ads);
        }
        // This frame runs Start on each new behaviour once the whole scene exists, so lookups such
        // as PlayerHealth's Find of the BlockSpawner succeed.
        Engine.Frame();
    }

    static void LoadGame(AdvertisementManager ads)
    {
        Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.orthographicSize = 5;
        // Size 5 and aspect 9/16 give a view 10 high and 5.625 wide around the origin, the bounds
        // the tests check spawns against.
        camera.aspect = 9f / 16f;

        GameObject continuePanel = new GameObject("ContinuePanel"), gameOverPanel = new GameObject("GameOverPanel");
        // The continue panel's Animator is the ad manager's, so its recorded triggers show how an
        // ad went.
        ads.anim = continuePanel.AddComponent<Animator>();
        continuePanel.SetActive(false);
        gameOverPanel.SetActive(false);

        GameObject healthManager = new GameObject("HealthManager");
        PlayerHealth health = healthManager.AddComponent<PlayerHealth>();
        health.continuePanel = continuePanel;
        health.gameOverPanel = gameOverPanel;
        HealthUIManager hearts = healthManager.AddComponent<HealthUIManager>();
        hearts.fulHealth = new Sprite { name = "full" };
        hearts.emptyHealth = new Sprite { name = "empty" };
        hearts.healthImages = new[] { new GameObject("Heart1").AddComponent<Image>(), new GameObject("Heart2").AddComponent<Image>(), new GameObject("Heart3").AddComponent<Image>() };

        new GameObject("ScoreManager").AddComponent<ScoreManager>();

        GameObject deathRay = new GameObject("DeathRay") { tag = "DeathRay" };
        deathRay.AddComponent<Collider2D>();
        deathRay.transform.position = new Vector3(0, -5, 0);
        // A 40 by 0.2 box at the bottom edge; under Engine.Frame's box test a block 1 high touches
        // it once its centre is within 0.6 of y = −5.
        deathRay.transform.localScale = new Vector3(40, 0.2f, 1);

        BlockSpawner spawner = new GameObject("BlockSpawner").AddComponent<BlockSpawner>();
        spawner.block = Block("Block", false);
        spawner.healthBlock = Block("HealthBlock", true);
        spawner.minSpawnTime = 0.5f;
        spawner.spawnTimeDecrease = 0.1f;
        spawner.minMaxSize = new Vector2(0.8f, 1.2f);
        spawner.minMaxRotation = new Vector2(-15, 15);
        spawner.minMaxSpeed = new Vector2(5, 6);
        spawner.maxSpeed = 9;
        spawner.speedIncrease = 0.05f;
        spawner.minScoreToSpawnHealth = 5;
        spawner.healthSpawnPossibility = 4;
        spawner.startBlocksUntilHealthSpawns = 5;
    }

    static GameObject Block(string tag, bool isHealthBlock)
    {
        // All instances of this prefab share the same explosion and sound prefabs, since
        // Instantiate only redirects references to components of the copied object itself.
        GameObject block = Prefab(tag);
        block.tag = tag;
        block.AddComponent<BlockMover>();
        block.AddComponent<Collider2D>();
        BlockDestroyer destroyer = block.AddComponent<BlockDestroyer>();
        destroyer.isHealthBlock = isHealthBlock;
        destroyer.explosionParticle = Prefab("Explosion");
        destroyer.explosionParticle.AddComponent<ParticleDestroyer>();
        destroyer.blockDestroyedSound = Prefab("BlockSound");
        ParticleDestroyer sound = destroyer.blockDestroyedSound.AddComponent<ParticleDestroyer>();
        // audioSource points at a component on the sound prefab itself, so each copy gets its own
        // AudioSource and its own pitch.
        sound.audioSource = destroyer.blockDestroyedSound.AddComponent<AudioSource>();
        sound.randomisePitch = true;
        sound.minMaxPitch = new Vector2(0.8f, 1.2f);
        return block;
    }

    // Prefabs stay out of the scene.
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // The constructor adds every GameObject to the scene, so this removal keeps prefabs out of
        // Find, FindObjectsOfType, frames and collisions.
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
