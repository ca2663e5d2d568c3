/*
 * Drives the game's scripts on Host's frames under xUnit: each fact loads its scenes with
 * Scenes.Load, acts on the scripts' objects, advances time only through Host.RunFrame or
 * Scenes.Fall, then asserts on fields. Time.time only grows and kept objects persist, so sounds,
 * credits and unlocked skins can carry over from earlier facts. A frame is 0.02 seconds and each
 * Scenes.Fall frame drops the ball 0.1, which the fall lengths below are counted in.
 */
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one static stand-in and, as in the game, one AudioManager and one DataManager
/// outlive every scene load; so each test loads the scenes it needs and sets the state it reads.
/// </summary>
public class GameTests
{
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Host.RunFrame();
    }

    /// <summary>
    /// Earlier facts may have unlocked skins on the kept DataManager; this relocks all but the
    /// first, selects skin "1" and reloads Start so the new scene's Skin buttons start from that
    /// state. The returned DataManager is still the kept one, since the reload's own is destroyed
    /// in its Awake.
    /// </summary>
    static DataManager StartWithOneSkinUnlocked()
    {
        Scenes.Load("Start");
        DataManager data = FindObjectOfType<DataManager>();
        foreach (SkinClass skin in data.Skins.Skip(1))
            skin.IsUnlocked = false;
        data.UpdateSkinData("1");
        Scenes.Load("Start");
        return data;
    }

    /// <summary>
    /// MainGame is reached through Start, so the kept DataManager and AudioManager exist.
    /// </summary>
    static void LoadMainGame()
    {
        Scenes.Load("Start");
        Scenes.Load("MainGame");
    }

    static GroundTile[] Tiles() => FindObjectsOfType<GroundTile>();

    [Fact]
    public void SoundsPlayStopAndChangeByName()
    {
        Scenes.Load("Start");
        AudioManager audio = FindObjectOfType<AudioManager>();
        // sounds[1] is "Landed", whose clip lasts 0.5 seconds.
        AudioSource landed = audio.sounds[1].source;
        // Stopped first, as an earlier fact may have left it playing.
        audio.Stop("Landed");
        audio.PlayOnce("Landed");
        Run(20);
        // Ignored while the half-second clip still plays, so it ends on time.
        audio.PlayOnce("Landed");
        // 20 plus 6 frames are 0.52 seconds, past the first play's 0.5, so that play must have
        // ended.
        Run(6);
        Assert.False(landed.isPlaying);
        // Play starts the clip at once, with no frame between.
        audio.Play("Landed");
        Assert.True(landed.isPlaying);
        audio.Stop("Landed");
        Assert.False(landed.isPlaying);
        audio.ChangePitch("Landed", 2);
        audio.ChangeVolumen("Landed", 0.5f);
        Assert.Equal(2, landed.pitch);
        Assert.Equal(0.5f, landed.volume);
    }

    [Fact]
    public void OneAudioManagerAndOneDataManagerOutliveSceneLoads()
    {
        Scenes.Load("Start");
        AudioManager audio = FindObjectOfType<AudioManager>();
        // Each load of Start builds a new AudioManager and DataManager; Same checks that the first
        // AudioManager is the one left.
        Scenes.Load("MainGame");
        Scenes.Load("Start");
        Assert.Same(audio, FindObjectsOfType<AudioManager>().Single());
        Assert.Single(FindObjectsOfType<DataManager>());
    }

    [Fact]
    public void ButtonsLoadScenesAndSpaceGoesBackOrQuits()
    {
        Scenes.Load("Start");
        // The load asked for takes effect at the end of the next frame.
        FindObjectOfType<BottonBehavior>().Play();
        Host.RunFrame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        FindObjectOfType<BottonBehavior>().MainScreen();
        Host.RunFrame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        FindObjectOfType<BottonBehavior>().Restart();
        Host.RunFrame();
        // Each press is down only in the frame after PressKey; Application.Quit only sets
        // QuitCalled.
        Host.PressKey(KeyCode.Space);
        Host.RunFrame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Host.QuitCalled);
        Host.PressKey(KeyCode.Space);
        Host.RunFrame();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void PanelsNextNextNoHideAndBack()
    {
        Scenes.Load("Start");
        // In creation order: Menu first, then Back, whose panels are Menu's swapped.
        BottonBehavior[] menus = FindObjectsOfType<BottonBehavior>();
        GameObject first = menus[0].ActualPanel;
        GameObject second = menus[0].NextPanel;
        menus[0].Next();
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        menus[1].Back();
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        // NextNoHide shows the second panel and leaves the first shown.
        menus[0].NextNoHide();
        Assert.True(first.activeSelf);
        Assert.True(second.activeSelf);
    }

    [Fact]
    public void BuyingASkinNeedsTheCreditsAndUnlocksALockedOne()
    {
        DataManager data = StartWithOneSkinUnlocked();
        BottonBehavior menu = FindObjectOfType<BottonBehavior>();
        // The ad adds to whatever balance earlier facts left, so the balance is read rather than
        // assumed to be 0.
        menu.GetCredits();
        int credits = data.GetCredits();
        // One more than the balance must be refused; spending exactly the balance then unlocks one
        // of the two locked skins.
        menu.SpenCredits(credits + 1);
        Assert.Equal(credits, data.GetCredits());
        Assert.Single(data.Skins, skin => skin.IsUnlocked);
        menu.SpenCredits(credits);
        Assert.Equal(0, data.GetCredits());
        Assert.Equal(2, data.Skins.Count(skin => skin.IsUnlocked));
        // The balance is now 0, so this ad gives exactly the reward, and spending it all unlocks
        // the last locked skin.
        menu.GetCredits();
        menu.SpenCredits(data.GetCredits());
        Assert.All(data.Skins, skin => Assert.True(skin.IsUnlocked));
    }

    [Fact]
    public void WatchingAnAdAddsItsReward()
    {
        Scenes.Load("Start");
        DataManager data = FindObjectOfType<DataManager>();
        int credits = data.GetCredits();
        FindObjectOfType<BottonBehavior>().GetCredits();
        Assert.Equal(credits + FindObjectOfType<GoogleMobileAdsDemoScript>().RewardCredits, data.GetCredits());
    }

    [Fact]
    public void SkinSelectorShowsLocksAndSelectsUnlockedSkins()
    {
        DataManager data = StartWithOneSkinUnlocked();
        Skin[] buttons = FindObjectsOfType<Skin>();
        Image unlocked = buttons[0].GetComponent<Image>();
        Image locked = buttons[1].GetComponent<Image>();
        // Button 0 is skin "1", the only one unlocked; button 1 is locked, shown grey at 0.6 alpha
        // and not clickable.
        Assert.Equal(buttons[0].SpriteColor, unlocked.color);
        Assert.True(unlocked.raycastTarget);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 0.6f), locked.color);
        Assert.False(locked.raycastTarget);
        // Selecting a locked skin leaves skin "1" selected.
        buttons[1].Selected();
        Assert.Same(data.Skins[0], data.SkinSelected);

        data.Skins[1].IsUnlocked = true;
        // One frame is enough for the button to see the unlock.
        Host.RunFrame();
        Assert.True(locked.raycastTarget);
        AudioManager audio = FindObjectOfType<AudioManager>();
        // Stopped so that isPlaying below shows the selection played "Landed".
        audio.Stop("Landed");
        buttons[1].Selected();
        Assert.Same(data.Skins[1], data.SkinSelected);
        Assert.True(audio.sounds[1].source.isPlaying);
        // After 10 frames the selected button is scaled up and the other keeps scale 1.
        Run(10);
        Assert.True(buttons[1].transform.localScale.x > 1);
        Assert.Equal(Vector3.one, buttons[0].transform.localScale);
    }

    [Fact]
    public void ButtonTakesThePressedColourUntilReleased()
    {
        Scenes.Load("Start");
        ButtonPressed button = FindObjectOfType<ButtonPressed>();
        Color initial = button.buttonImage.color;
        button.Pressed();
        Host.RunFrame();
        Assert.Equal(button.PressedColor, button.buttonImage.color);
        button.Released();
        Host.RunFrame();
        Assert.Equal(initial, button.buttonImage.color);
    }

    [Fact]
    public void CameraFollowsTheBallsHeight()
    {
        LoadMainGame();
        CamaraFollow camera = FindObjectOfType<CamaraFollow>();
        // 2 at the start (camera y 5, ball y 3); the assert expects offsetY 1 to bring it down to
        // 1, to 3 decimal places.
        float offset = camera.transform.position.y - Scenes.Ball.transform.position.y;
        camera.offsetY = 1;
        Scenes.Fall(10);
        Assert.Equal(Scenes.Ball.transform.position.y + offset - 1, camera.transform.position.y, 3);
    }

    [Fact]
    public void BackgroundMovesAtParallaxSpeedAndRecyclesBothWays()
    {
        LoadMainGame();
        ScrollingBackground background = FindObjectOfType<ScrollingBackground>();
        // The camera falls 16 from y 5: the highest image goes below the lowest.
        Scenes.Fall(160);
        // ParallaxSpeed 0.5 moves the background half as far as the camera: 16 down gives -8.
        // Image 3, placed at y 20, ends three backgroundSize steps of 20 lower, at -40.
        Assert.Equal(-8, background.transform.position.y, 3);
        Assert.Equal(-40, background.images[2].position.y, 3);
        // Then it rises 40: the lowest goes back above the highest.
        Scenes.Ball.transform.position += new Vector3(0, 40, 0);
        Host.RunFrame();
        // Rising 40 brings image 3 back up 60, to 20.
        Assert.Equal(20, background.images[2].position.y, 3);
    }

    [Fact]
    public void SpawnerLaysRowsWithOpeningsInStepsOfHue()
    {
        DataManager data = StartWithOneSkinUnlocked();
        Scenes.Load("MainGame");
        // One row every 2 of the fall: at y -2 to -18.
        Scenes.Fall(182);
        // Rows are grouped by exact y, highest first, so row 0 is the first one laid.
        IGrouping<float, GroundTile>[] rows = Tiles().GroupBy(tile => tile.transform.position.y).OrderByDescending(row => row.Key).ToArray();
        Assert.Equal(9, rows.Length);
        foreach (IGrouping<float, GroundTile> row in rows)
        {
            // 6 slots: at least 2 tiles and at least 2 openings, no slot twice.
            Assert.InRange(row.Count(), 2, 4);
            Assert.Equal(row.Count(), row.Select(tile => tile.transform.position.x).Distinct().Count());
            // Skin "1" is selected, so every tile takes its groundSprite.
            Assert.All(row, tile => Assert.Same(data.SkinSelected.groundSprite, tile.GetComponent<SpriteRenderer>().sprite));
        }
        Color Hue(int row) => rows[row].First().GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(Hue(0), Hue(1));
        // 7 colours step the hue by 51; past 360 it wraps to 51, as the second row.
        Assert.Equal(Hue(1), Hue(8));
        // sounds[0] is "Plop".
        Assert.True(FindObjectOfType<AudioManager>().sounds[0].source.isPlaying);
    }

    [Fact]
    public void SpawnerKeepsTheOpeningsWhenTheMinimumIsTooHigh()
    {
        Scenes.Load("Start");
        SceneManager.LoadScene("MainGame");
        // This frame builds MainGame; the value set next is in place before the spawner's Start in
        // the frame after.
        Host.RunFrame();
        FindObjectOfType<Spawner>().minimunObjectsPerRow = 10;
        Host.RunFrame();
        // Ten objects cannot fit in 6 slots with an opening kept; the test expects the openings to
        // win, leaving 5 tiles after this fall.
        Scenes.Fall(25);
        Assert.Equal(5, Tiles().Length);
    }

    [Fact]
    public void TeleportersLiftGroundTilesAndTheSpawner()
    {
        LoadMainGame();
        // The spawner reaches y -20, lays the row there and jumps to y 2; the row jumps to y 0.
        Scenes.Fall(205);
        Spawner spawner = FindObjectOfType<Spawner>();
        // The spawner jumps to y 2 and then keeps moving with the ball, so it lies between 1 and
        // 2, and its OffsetPosition restarts near 0.
        Assert.InRange(spawner.transform.position.y, 1, 2);
        Assert.InRange(spawner.GetComponent<RelativeMovement>().OffsetPosition, -1, 0);
        Assert.All(Tiles().Where(tile => tile.teleported), tile => Assert.Equal(0, tile.transform.position.y));
        // The baseline starts again at y 2: the next row is at y 0.
        Scenes.Fall(20);
        Assert.Contains(Tiles(), tile => !tile.teleported && tile.transform.position.y == 0);
    }

    [Fact]
    public void TeleportedTilesThatTheSpawnerPassesBurstInTheirColour()
    {
        LoadMainGame();
        // After the same 205-frame fall, one tile that was not teleported is kept to check that it
        // survives.
        Scenes.Fall(205);
        GroundTile[] teleported = Tiles().Where(tile => tile.teleported).ToArray();
        GroundTile stays = Tiles().First(tile => !tile.teleported);
        Color color = teleported[0].GetComponent<SpriteRenderer>().color;
        Scenes.Fall(25);
        // 25 frames later every teleported tile is gone and each left one burst in its colour.
        Assert.Empty(Tiles().Intersect(teleported));
        Assert.Contains(stays, Tiles());
        ParticleSystemDestroy[] bursts = FindObjectsOfType<ParticleSystemDestroy>();
        Assert.Equal(teleported.Length, bursts.Length);
        Assert.All(bursts, burst => Assert.Equal(color, burst.GetComponent<ParticleSystem>().main.startColor));
        // 250 frames are 5 seconds, the ParticleSystem's duration, after which every burst's
        // object is destroyed.
        Run(250);
        Assert.Empty(FindObjectsOfType<ParticleSystemDestroy>());
    }

    [Fact]
    public void BenchmarkSpawnsYellowGlyphsInEitherTextSystem()
    {
        Scenes.Load("Start");
        Font font = new Font();
        foreach (int spawnType in new[] { 0, 1 })
        {
            // Both benchmarks join the Start scene and wake and start in the single frame below.
            Benchmark03 benchmark = new GameObject().AddComponent<Benchmark03>();
            benchmark.SpawnType = spawnType;
            benchmark.TheFont = font;
        }
        Host.RunFrame();
        Color yellow = new Color(1, 1, 0, 1);
        TextMeshPro[] texts = FindObjectsOfType<TextMeshPro>();
        TextMesh[] meshes = FindObjectsOfType<TextMesh>();
        Assert.Equal(12, texts.Length);
        Assert.Equal(12, meshes.Length);
        Assert.All(texts, text => Assert.Equal(("@", yellow), (text.text, text.color)));
        // The Renderer found is the MeshRenderer that AddComponent adds with every TextMesh, given
        // the font's material.
        Assert.All(meshes, mesh => Assert.Equal(("@", yellow, font.material), (mesh.text, mesh.color, mesh.GetComponent<Renderer>().sharedMaterial)));
    }
}
