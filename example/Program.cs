// The start: does the engine's part for the game's scripts. It builds the two scenes in code, as
// their saved values would, runs the frames, acts as the player and prints after each step what
// the game's own objects hold.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

// Every GroundTile ever seen with teleported set; the set keeps the references after a tile leaves
// the scene, so Step can count the ones no longer found as destroyed.
HashSet<GroundTile> teleported = new HashSet<GroundTile>();

// Scenes.Load already runs the loading and starting frames, so this Step passes 0 and prints the
// state they left.
Scenes.Load("Start");
Step("Start loaded", 0);
// The first BottonBehavior in creation order is "Menu", the one whose RNGSkin is set.
BottonBehavior menu = FindObjectOfType<BottonBehavior>();
// GoogleMobileAdsDemoScript adds its RewardCredits, 60, so one ad falls short of the 100 spent
// next; GameTests expects a spend above the balance to change neither credits nor skins.
menu.GetCredits();
Step("Watched a rewarded ad");
menu.SpenCredits(100);
Step("Tried to buy a skin for 100");
// A second ad makes 120 if the balance started at 0, enough for the 100, which GameTests expects
// to unlock one locked skin.
menu.GetCredits();
menu.SpenCredits(100);
Step("Watched another ad and bought a skin for 100");
// RNGSkin picks the new skin at random from the two locked ones, so which button is selected can
// differ between runs.
FindObjectsOfType<Skin>().First(skin => skin.Unlocked && skin.SkinID != "1").Selected();
Step("Selected the new skin");
ButtonPressed button = FindObjectOfType<ButtonPressed>();
// Step runs one frame after each press and release, as GameTests does before reading the colour.
button.Pressed();
Step("Pressed a button");
button.Released();
Step("Released it");
menu.Next();
Step("Next panel");
// Index 1 is "Back", whose panels are Menu's swapped, so it shows Panel 1 again.
FindObjectsOfType<BottonBehavior>()[1].Back();
Step("Back");
// Two frames: the load happens at the end of the first, and the MainGame objects built then wake
// and start in the second.
menu.Play();
Step("Play", 2);
// From y 3 at 0.1 a frame, 205 frames bring the ball to y -17.5; Fall has run the frames, so Step
// passes 0.
Fall(205);
Step("The ball fell for 205 frames", 0);
Fall(30);
Step("And for 30 more", 0);
// A pressed key reads as down during the next frame only; the second frame lets a scene load asked
// for in the first finish starting.
Host.PressKey(KeyCode.Space);
Step("Space", 2);
Host.PressKey(KeyCode.Space);
Step("Space again");
for (int spawnType = 0; spawnType < 2; spawnType++)
{
    Benchmark03 benchmark = new GameObject().AddComponent<Benchmark03>();
    benchmark.SpawnType = spawnType;
    // A new Font carries its own Material, which the TextMesh renderers take.
    benchmark.TheFont = new Font();
    Step("Benchmark03 with SpawnType " + spawnType);
}

// Checks the tiles after every single frame, so a tile teleported and destroyed within the same
// call is still recorded.
void Fall(int frames)
{
    for (int i = 0; i < frames; i++)
    {
        Scenes.Fall(1);
        teleported.UnionWith(FindObjectsOfType<GroundTile>().Where(tile => tile.teleported));
    }
}

// The first T's y with at most two decimals; it throws if no T is found, so Step calls it only
// where a Spawner exists.
string Y<T>() where T : Component => FindObjectOfType<T>().transform.position.y.ToString("0.##");

// Runs the frames that the step needs, then prints what the game's objects hold.
void Step(string step, int frames = 1)
{
    for (int i = 0; i < frames; i++)
        Host.RunFrame();
    // DataManager outlives scene loads, so one is found in either scene.
    DataManager data = FindObjectOfType<DataManager>();
    string line = $"{step}: scene {SceneManager.GetActiveScene().buildIndex}, credits {data.GetCredits()}, unlocked "
        + string.Join(" ", data.Skins.Where(skin => skin.IsUnlocked).Select(skin => skin.SkinID)) + ", selected " + data.SkinSelected.SkinID;
    // Only Start has a ButtonPressed, so this part is skipped in MainGame, whose BottonBehavior
    // has no panels set.
    ButtonPressed pressed = FindObjectOfType<ButtonPressed>();
    if (pressed != null)
    {
        Color color = pressed.buttonImage.color;
        BottonBehavior panels = FindObjectOfType<BottonBehavior>();
        line += $", button colour {color.r:0.##} {color.g:0.##} {color.b:0.##}, panels shown "
            + string.Join(" ", new[] { panels.ActualPanel, panels.NextPanel }.Where(panel => panel.activeSelf).Select(panel => panel.name));
    }
    if (FindObjectOfType<Spawner>() != null)
    {
        GroundTile[] tiles = FindObjectsOfType<GroundTile>();
        // Only MainGame has a Spawner; destroyed counts the recorded teleported tiles no longer
        // among the live ones.
        line += $", camera y {Y<CamaraFollow>()}, background y {Y<ScrollingBackground>()}, spawner y {Y<Spawner>()}, tiles alive {tiles.Length}"
            + $", teleported {teleported.Count}, destroyed {teleported.Count(tile => !tiles.Contains(tile))}, bursts alive {FindObjectsOfType<ParticleSystemDestroy>().Length}";
    }
    line += ", sounds playing " + string.Join(" ", FindObjectOfType<AudioManager>().sounds.Where(sound => sound.source.isPlaying).Select(sound => sound.name))
        + $", text objects {FindObjectsOfType<TextMeshPro>().Length + FindObjectsOfType<TextMesh>().Length}" + (Host.QuitCalled ? ", quit" : "");
    System.Console.WriteLine(line);
}

/// <summary>
/// The game's two scenes, built as their saved values would be: "Start" (build index 0) and
/// "MainGame" (1).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set each time MainGame is built and moved only by Fall; after leaving MainGame it still
    /// points at the old ball.
    /// </summary>
    public static GameObject Ball;

    /// <summary>
    /// Runs on the first use of Scenes, before any load by name; the call order gives Start index 0
    /// and MainGame index 1.
    /// </summary>
    static Scenes()
    {
        Host.AddScene("Start", BuildStart);
        Host.AddScene("MainGame", BuildMainGame);
    }

    /// <summary>
    /// Asks for the scene, then runs the frame that loads it and the one that starts it.
    /// </summary>
    public static void Load(string name)
    {
        // The builder's objects are made after the first frame listed its behaviours, so they wake
        // and start only in the second.
        SceneManager.LoadScene(name);
        Host.RunFrame();
        Host.RunFrame();
    }

    /// <summary>
    /// The physics' part: the ball falls 0.1 a frame.
    /// </summary>
    public static void Fall(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // The ball moves before the frame, so that frame's FixedUpdate sees the new height.
            Ball.transform.position += new Vector3(0, -0.1f, 0);
            Host.RunFrame();
        }
    }

    /// <summary>
    /// The GameObject constructor puts the object in the scene; through LayerMask's table "Ground"
    /// is 8 and "Spawner" 9.
    /// </summary>
    static GameObject Make(string name, float y, string layer = "Default")
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(0, y, 0);
        gameObject.layer = LayerMask.NameToLayer(layer);
        return gameObject;
    }

    static T Make<T>(string name, float y = 0) where T : Component, new() => Make(name, y).AddComponent<T>();

    /// <summary>
    /// Runs at the end of a load frame, so fields set here are in place before Awake, a frame
    /// later.
    /// </summary>
    static void BuildStart()
    {
        Make<AudioManager>("Audio").sounds = new[]
        {
            new Sound { name = "Plop", clip = new AudioClip { length = 0.1f }, volume = 1, pitch = 1 },
            new Sound { name = "Landed", clip = new AudioClip { length = 0.5f }, volume = 1, pitch = 1 }
        };
        // On later loads of Start, this DataManager and its skins are destroyed in Awake and the
        // kept one's skins stay.
        SkinClass[] skins = new SkinClass[3];
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i] = new SkinClass { SkinID = (i + 1).ToString(), sprite = new Sprite(), groundSprite = new Sprite(), IsUnlocked = i == 0 };
            // SkinIDs "1" to "3" match the 1-based index that UpdateSkinData parses.
            Skin button = Make<Skin>("Skin " + skins[i].SkinID);
            button.gameObject.AddComponent<Image>();
            button.SkinID = skins[i].SkinID;
            // Hues 0, 1/3 and 2/3 give about red, green and blue: for i 1, H*6 is 2, sector 2, f
            // about 0, so about (0, 1, 0).
            button.SpriteColor = Color.HSVToRGB(i / 3f, 1, 1);
        }
        Make<DataManager>("Data").Skins = skins;
        Make<GoogleMobileAdsDemoScript>("Ads").RewardCredits = 60;
        GameObject panel = Make("Panel 1", 0);
        GameObject nextPanel = Make("Panel 2", 0);
        nextPanel.SetActive(false);
        BottonBehavior menu = Make<BottonBehavior>("Menu");
        menu.ActualPanel = panel;
        menu.NextPanel = nextPanel;
        menu.RNGSkin = Make<RNGSkin>("RNG");
        BottonBehavior back = Make<BottonBehavior>("Back");
        back.ActualPanel = nextPanel;
        back.NextPanel = panel;
        ButtonPressed pressed = Make<ButtonPressed>("Button");
        pressed.buttonImage = pressed.gameObject.AddComponent<Image>();
        pressed.buttonImage.color = new Color(1, 1, 1, 1);
        pressed.PressedColor = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    static void BuildMainGame()
    {
        Ball = Make("Ball", 3);
        CamaraFollow camera = Make<CamaraFollow>("Camera", 5);
        camera.WhatToFollow = Ball;
        ScrollingBackground background = Make<ScrollingBackground>("Background");
        background.backgroundSize = 20;
        background.Camera = camera.transform;
        background.ParallaxSpeed = 0.5f;
        background.images = new[] { Make("Image 1", -20).transform, Make("Image 2", 0).transform, Make("Image 3", 20).transform };

        // Out of the scene, the prefab gets no messages and is not found; Instantiate copies it.
        GameObject burst = Host.Prefab(Make("Burst", 0));
        burst.AddComponent<ParticleSystem>();
        burst.AddComponent<ParticleSystemDestroy>();
        GameObject tile = Host.Prefab(Make("Tile", 0, "Ground"));
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.5f);
        tile.AddComponent<GroundTile>().Particles = burst.GetComponent<ParticleSystem>();

        // RelativeMovement comes first, so the spawner moves before it looks for a row in that step.
        RelativeMovement follower = Make("Spawner", 0, "Spawner").AddComponent<RelativeMovement>();
        follower.target = Ball.transform;
        follower.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
        Spawner spawner = follower.gameObject.AddComponent<Spawner>();
        spawner.groudnTile = tile;
        spawner.PlayerSize = 1.5f;
        spawner.SpawnerSize = 10;
        spawner.minimumOpeningsPerRow = 1;
        spawner.minimunObjectsPerRow = 2;
        spawner.ColumnSpace = 2;
        spawner.numberOfColors = 7;

        // Low on the field: the ground tiles that reach y -20 jump to y 0, the spawner to y 2.
        Teleporter ground = Make<Teleporter>("Ground teleporter", -20);
        ground.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 3);
        ground.teleporGround = true;
        ground.SpawnPos = Make("Ground spawn", 0);
        Teleporter spawnerTeleporter = Make<Teleporter>("Spawner teleporter", -21);
        spawnerTeleporter.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        spawnerTeleporter.SpawnPos = Make("Spawner spawn", 2);
        Make<BottonBehavior>("Buttons");
    }
}
