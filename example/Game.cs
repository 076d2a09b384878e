// Plays the Unity editor's part: makes each scene's objects in code and runs frames on typed lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        // Invariant culture makes float.Parse accept "0.5" and makes Screen print dots on any
        // machine, whatever its locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A typed line is a frame count, then an optional Horizontal axis value, then an
            // optional "x" to press X. For example, "50 1" walks right for 50 frames and "1 0 x"
            // presses X in one frame. A first word that is not a whole number makes int.Parse
            // throw.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Play(int.Parse(words[0]), words.Length > 1 ? float.Parse(words[1]) : 0f, words.Length > 2 && words[2] == "x");
                Console.WriteLine(Screen());
            }
        }
    }

    // the scenes in build order; the first loads with the next frame
    public static void Start()
    {
        // The scene list is static, so clearing it lets Start run again, as every test does,
        // without adding the two scenes a second time.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("Intro", Intro));
        SceneManager.scenes.Add(("SampleScene", SampleScene));
        SceneManager.LoadScene(0);
    }

    // runs frames with the Horizontal axis held, pressing X in the first
    public static void Play(int frames, float axis = 0f, bool x = false)
    {
        Input.axes["Horizontal"] = axis;
        for (int i = 0; i < frames; i++)
        {
            if (x && i == 0)
            {
                // Engine.Frame empties keysDown at its end, so X counts as down for this one frame
                // only.
                Input.keysDown.Add(KeyCode.X);
            }
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        // Each active object gives its name, x and y, then the first of its Text's text, its
        // Image's fill or its sprite's name that is not null. A bar at a quarter full prints, for
        // example, "RomanceBar 0.00 0.00 0.25". The inactive prefab is left out.
        var lines = Engine.objects.Where(o => o.activeSelf).Select(o => $"{o.name} {o.transform.position.x:0.00} {o.transform.position.y:0.00} " +
            (o.GetComponent<Text>()?.text ?? o.GetComponent<Image>()?.fillAmount.ToString("0.00") ?? o.GetComponent<SpriteRenderer>()?.sprite?.name));
        // The first line is the active scene's name, so a scene change shows in the output.
        return SceneManager.GetActiveScene().name + "\n" + string.Join("\n", lines) + "\n";
    }

    static void Intro()
    {
        var text = new GameObject("Text");
        text.AddComponent<Text>();
        text.AddComponent<TypeWriterEffect>().fullText = "Walk and catch what falls to grow. Press 'x' to start.";
        text.AddComponent<NextScene>();
    }

    static void SampleScene()
    {
        // The floor spans x from -3.2 to 1.8, and its top is at y -0.9. That is where the bottom
        // of the player's 0.3-high box, centred at -0.75, sits.
        Box("Floor", -0.7f, -1f, 5f, 0.2f);
        var player = Box("Player", 0f, -0.75f, 0.3f, 0.3f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlayerController>();

        // the prefab stays inactive: only its copies play
        var prefab = Box("PowerUp", 0f, 2f, 0.15f, 0.15f);
        // The tag travels to each copy, and FindGameObjectsWithTag skips this inactive original,
        // so only spawned power-ups are found.
        prefab.tag = "powerup";
        prefab.SetActive(false);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Animator>();
        var powerUp = prefab.AddComponent<PowerUpController>();
        (powerUp.confidence, powerUp.romance, powerUp.finance) = (new Sprite { name = "confidence" }, new Sprite { name = "romance" }, new Sprite { name = "finance" });
        powerUp.collectedClip = new AudioClip { name = "collected" };

        var spawn = new GameObject("RandomSpawn");
        spawn.AddComponent<RandomSpawn>().PowerUpPrefab = prefab;
        Bar<ConfidenceBar>();
        Bar<RomanceBar>();
        Bar<FinanceBar>();
        var canvasText = new GameObject("CanvasText");
        canvasText.AddComponent<Text>();
        canvasText.AddComponent<CanvasText>().randomSpawn = spawn;
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector2(x, y);
        box.AddComponent<Collider2D>().size = new Vector2(width, height);
        return box;
    }

    static void Bar<T>() where T : Component, new()
    {
        // The object takes the type's name, so Bar<RomanceBar>() makes "RomanceBar", the name the
        // tests look it up by.
        var bar = new GameObject(typeof(T).Name);
        bar.AddComponent<Image>();
        bar.AddComponent<T>();
    }
}
