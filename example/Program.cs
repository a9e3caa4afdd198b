// The host's part, which Unity does for the game: builds the game's scenes in code from the
// project's scripts, with the values a scene would give their fields, loads Menu, and runs frames
// from key lines typed on standard input, printing after each line what the screen shows.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes are registered before Menu loads, because Engine.Load looks the name up in the
    /// registered table. Each input line may run many frames; the status is skipped once a frame
    /// has called Application.Quit, and end of input (ReadLine gives null) also ends the loop.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            if (!Engine.quit) Console.WriteLine(Status());
        }
    }

    /// <summary>"D LeftShift x50": keys held for 50 frames; "-": no key; "click NAME": a menu button; "look": the objects.</summary>
    public static void Run(string line)
    {
        // Repeated spaces give no empty words, so a blank line or a line of spaces returns here
        // without running a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "look")
        {
            foreach (GameObject g in Engine.Objects) Console.WriteLine("  " + Describe(g));
            return;
        }
        // With any other word count, "click" falls through to key parsing, where it is reported as
        // an unknown key.
        if (words[0] == "click" && words.Length == 2)
        {
            // As a Unity button's OnClick: the public method of the scene's MenuManager.
            MenuManager menu = UnityEngine.Object.FindObjectOfType<MenuManager>();
            MethodInfo button = typeof(MenuManager).GetMethod(words[1]);
            if (menu == null || button == null) Console.WriteLine("no button " + words[1] + " here");
            else
            {
                button.Invoke(menu, null);
                // One idle frame lets a LoadScene requested by the button take effect, since a
                // request is only applied at the end of a frame.
                Engine.Frame();
            }
            return;
        }
        // A last word such as "x50" sets the count and is dropped: "D LeftShift x50" gives 50
        // frames with D and LeftShift held, and "x5" alone gives five frames with no key. If the
        // rest after x is not a number, TryParse leaves frames at 0 and the word stays, so it is
        // rejected below as an unknown key; "x0" runs no frame.
        int frames = 1;
        if (words[^1].StartsWith("x") && int.TryParse(words[^1].Substring(1), out frames)) words = words[..^1];
        var keys = new System.Collections.Generic.List<KeyCode>();
        foreach (string word in words.Where(w => w != "-"))
        {
            if (!Enum.TryParse(word, out KeyCode key))
            {
                Console.WriteLine("unknown key " + word + "; keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
                return;
            }
            keys.Add(key);
        }
        // The same keys are held in every frame of the line, so GetKeyDown is true only in the
        // first of them, and not at all if the line before ended with that key held too.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(keys.ToArray());
    }

    /// <summary>
    /// The heading is the angle of the local x axis in the xy plane. A transform turned 90 degrees
    /// about z has right = (0, 1, 0), so Atan2 gives 90 and " turned 90" is added; the 0.01 margin
    /// keeps float noise on an unturned object from printing. Reading sharedMaterial, not material,
    /// keeps the renderer from getting its own copy.
    /// </summary>
    static string Describe(GameObject g)
    {
        string text = g.name + " " + g.transform.position;
        Vector3 right = g.transform.right;
        float angle = Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
        if (Mathf.Abs(angle) > 0.01f) text += $" turned {angle:0}";
        Renderer renderer = g.GetComponent<Renderer>();
        if (renderer != null) text += $" colour ({renderer.sharedMaterial.color.r}, {renderer.sharedMaterial.color.g}, {renderer.sharedMaterial.color.b})";
        return text;
    }

    /// <summary>
    /// Appends a section only for each part that is found. The player is the first active object
    /// tagged Player, and its position is cast to Vector2 to print two coordinates. The message
    /// shows only while its panel is active, and fresh bars print as "bolt 1.00 sprint 1.00".
    /// </summary>
    public static string Status()
    {
        string status = Engine.scene;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) status += " | player " + (Vector2)player.transform.position;
        MessageManager messages = MessageManager.instance;
        if (messages != null && messages.messagePanel.activeSelf) status += " | message: " + messages.messageText.text;
        if (InventarManager.instance != null)
            status += " | inventory: " + string.Join(", ", InventarManager.instance.items.Select(i => i.itemName + " x" + i.quantity));
        player_movement movement = UnityEngine.Object.FindObjectOfType<player_movement>();
        if (movement != null) status += $" | bolt {movement.progressBar.fillAmount:0.00} sprint {movement.sprintBar.fillAmount:0.00}";
        return status;
    }
}

/// <summary>The scenes the code names, built from the project's classes.</summary>
public static class Scenes
{
    public static void Register()
    {
        // Each menu scene builds only a Canvas with a MenuManager, whose public methods are what
        // "click" can reach; the lambda makes a fresh object on every load.
        foreach (string menu in new[] { "Menu", "uvodneSlova", "controls", "LOST", "LOSE", "WON" })
            Engine.AddScene(menu, () => new GameObject("Canvas").AddComponent<MenuManager>());
        Engine.AddScene("Main_scene", MainScene);
        Engine.AddScene("House", House);
    }

    static void MainScene()
    {
        // Engine.Load builds the whole scene before any Awake runs, then wakes scripts in the
        // order they were added here, so fields set on later lines are already in place when each
        // Awake runs.
        new GameObject("GameManager").AddComponent<GameManager>();
        // [SerializeField] private, set the way Unity's scene loader does: by reflection.
        typeof(DoorManager).GetField("mappings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(
            new GameObject("DoorManager").AddComponent<DoorManager>(),
            new[] { new DoorSpawnMapping { doorId = "house", sceneName = "House", spawnPosition = new Vector3(0, -2, 0) } });
        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = new[]
            { new Sound { name = "DoorOpen", clip = new AudioClip { name = "door_open" }, volume = 0.8f, pitch = 1f } };
        new GameObject("GameStateManager").AddComponent<GameStateManager>();
        new GameObject("InventarManager").AddComponent<InventarManager>();
        MessageManager messages = new GameObject("MessageManager").AddComponent<MessageManager>();
        messages.messagePanel = new GameObject("MessagePanel");
        messages.messageText = messages.messagePanel.AddComponent<TextMeshProUGUI>();

        Transform player = Player();
        GameObject camera = At("Main Camera", 0, 0, -10);
        camera.AddComponent<Follow_script>().target = player;
        Tiles("grass", "road");

        // Only "house" matches the one DoorSpawnMapping given to DoorManager; no mapping has
        // "shed".
        Collider(At("HouseDoor", 0, 5), true).gameObject.AddComponent<Door>().doorId = "house";
        Collider(At("ShedDoor", 0, -5), true).gameObject.AddComponent<Door>().doorId = "shed";
        // A radius of 1 makes the entry meet the player's 0.5 collider at a centre distance under
        // 1.5, rather than 1.
        Collider(At("HouseEntry", -5, 5), true, 1f).gameObject.AddComponent<DoorEntry>().sceneToLoad = "House";
        Item("Key", 1, -5, 0);
        Item("Evidence", 3, -8, 0);
        // Unlike the other pickups, the coin has a 3D Collider. Contacts pair only colliders of
        // one type, so it meets only the player's 3D collider, within a centre distance of 1.
        GameObject coin = At("Coin", 0, -2.5f);
        coin.tag = "PickableItem";
        coin.AddComponent<UnityEngine.Collider>().isTrigger = true;
        coin.AddComponent<PickupItem>().item = new Item { itemName = "Coin", id = 2, quantity = 1 };
        Collider(At("Wall", 5, 0), false).gameObject.AddComponent<CollisionLogger>();

        GameObject dog = At("Dog", 5, -5);
        brechanie bark = dog.AddComponent<brechanie>();
        bark.object1 = dog.transform;
        bark.object2 = player;
        bark.src = dog.AddComponent<AudioSource>();
        bark.soundEffect = new AudioClip { name = "bark" };
        CreateObjectFromPlayer greeter = At("QuestGiver", -5, -5).AddComponent<CreateObjectFromPlayer>();
        greeter.player = greeter.transform;
        greeter.player2 = player;
        greeter.objectToCreate = Engine.Prefab("Bubble");

        At("Walker", -10, 20).AddComponent<NPC_Just_walking>();
        NPC_Policeman police = Collider(At("Policeman", 25, 0), true).gameObject.AddComponent<NPC_Policeman>();
        police.player = player;
        police.object2 = At("PoliceStation", 8, -8).transform;
        Collider(At("Mayor", -25, 10), false).gameObject.AddComponent<NPC_Primator>().player = player.gameObject;
    }

    static void House()
    {
        Player();
        Tiles("floor", "carpet");
        GameObject exit = Collider(At("HouseExit", 0, -3), true, 1f).gameObject;
        exit.tag = "Main_scene";
        exit.AddComponent<EnterHouse>();
    }

    /// <summary>
    /// Built the same way in both gameplay scenes. The player has a solid Collider2D for the 2D
    /// objects and a 3D Collider for the coin, since contacts pair only colliders of the same type.
    /// </summary>
    static Transform Player()
    {
        GameObject player = At("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Collider(player, false);
        player.AddComponent<UnityEngine.Collider>();
        player_movement movement = player.AddComponent<player_movement>();
        movement.src = player.AddComponent<AudioSource>();
        movement.soundEffect = new AudioClip { name = "bolt" };
        // The prefab's Triangle tag and trigger collider are copied to each bolt by Instantiate,
        // so each bolt takes part in contacts while the prefab does not.
        movement.objectPrefab = Engine.Prefab("Bolt");
        movement.objectPrefab.tag = "Triangle";
        Collider(movement.objectPrefab, true);
        movement.progressBar = new GameObject("BoltBar").AddComponent<Image>();
        movement.sprintBar = new GameObject("SprintBar").AddComponent<Image>();
        player.AddComponent<PlayerPickItem>();
        CreateAndDestroyObject flash = player.AddComponent<CreateAndDestroyObject>();
        flash.objectPrefab = Engine.Prefab("Flash");
        flash.objectPrefab.AddComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 0, 1);
        flash.spawningPoint = player.transform;
        player.AddComponent<DeactivateObjectOnEscape>().objectToDeactivate = new GameObject("Map");
        return player.transform;
    }

    // A tilemap of two kinds: the first left of x = 3, the second from there on.
    static void Tiles(string left, string right)
    {
        Tilemap map = new GameObject("Grid").AddComponent<Tilemap>();
        TileBase a = new TileBase { name = left }, b = new TileBase { name = right };
        // Cells run from -40 to 39 on each axis, 6400 in all. With the Grid at the origin, x = 2.9
        // floors to cell 2 and gets the first kind, x = 3 gets the second, and GetTile gives null
        // beyond the edges.
        for (int x = -40; x < 40; x++)
            for (int y = -40; y < 40; y++) map.SetTile(new Vector3Int(x, y, 0), x < 3 ? a : b);
        map.gameObject.AddComponent<TileFinder>().tilemap = map;
    }

    static void Item(string name, int id, float x, float y)
    {
        Collider(At(name, x, y), true).gameObject.AddComponent<PickupItem>().item = new Item { itemName = name, id = id, quantity = 1 };
    }

    static GameObject At(string name, float x, float y, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static Collider2D Collider(GameObject g, bool trigger, float radius = 0.5f)
    {
        Collider2D c = g.AddComponent<Collider2D>();
        c.isTrigger = trigger;
        c.radius = radius;
        return c;
    }
}
