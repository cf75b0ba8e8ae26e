/*
 * Plays the Menu and Game scenes that Host builds through the stub engine, driving them with
 * Engine.Frame calls and by moving transforms directly. It checks layout, rolling, spawning,
 * scoring, game over, speed-up, the high score and scene switching. The constructor registers the
 * scenes and resets the scripts and the stored high score before each test. Load, Hit and Click
 * wrap the frames that starting, colliding and clicking need.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the scenes that example/ builds; the scripts' static state makes them run one at a time.
public class GameTests
{
    /// <summary>
    /// These are the camera's size and aspect as Host sets them; o*a, 2.8125, is the field's
    /// half-width.
    /// </summary>
    const float o = 5, a = 9 / 16f;

    public GameTests()
    {
        Host.Register();
        Player.Reset();
        Coins.Reset();
        Spikes.Reset();
        PlayerPrefs.DeleteKey("HighScore");
    }

    static Transform Find(string tag) => GameObject.FindGameObjectWithTag(tag)?.transform;
    static string Text => Object.FindObjectsOfType<Text>().Single().text;

    static Transform Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
        // The second frame starts whatever the first one made, such as the spawners' dropped
        // copies.
        Engine.Frame(0);
        return Find("Player");
    }

    // Puts the first coin or spike on the player, then lets the scripts answer.
    static void Hit(string tag)
    {
        // On the next frame the new overlap makes Engine.Frame call OnTriggerEnter on both
        // objects' behaviours.
        Find(tag).position = Find("Player").position;
        for (int i = 0; i < 3; i++) Engine.Frame(0);
    }

    static void Click()
    {
        Object.FindObjectsOfType<Button>().Single().onClick.Invoke();
        Engine.Frame(0);
    }

    [Fact]
    public void FieldIsLaidOutFromTheCamera()
    {
        var player = Load("Game");
        var walls = GameObject.FindGameObjectsWithTag("Wall").Select(w => w.transform).ToArray();
        // The walls sit half a unit inside each edge, at x 2.3125 and -2.3125, and are 10 units
        // tall.
        Assert.Equal(new[] { o * a - 0.5f, -(o * a - 0.5f) }, walls.Select(w => w.position.x));
        Assert.All(walls, w => Assert.Equal(new Vector3(1, 2 * o, 0), w.localScale));
        var canvas = Object.FindObjectsOfType<General>().Single().Canvas.transform.position;
        // With the canvas at (540, 960), this puts the score text at (180, 1680).
        Assert.Equal(new Vector3(canvas.x / 3, canvas.y * 1.75f, 0), Find("Score").position);
        // The player starts one unit right of the left wall, at x -1.3125, and one unit above the
        // bottom, at y -4.
        Assert.Equal(new Vector3(walls[1].position.x + 1, -o + 1, 0), player.position);
    }

    [Fact]
    public void Fire1RollsThePlayerToTheOtherWallAndBack()
    {
        var player = Load("Menu");
        var x = player.position.x;
        // A 0.1 s Fire1 frame moves the player one unit and tilts it 20 degrees; four more frames
        // leave it upright at 1.3125, one unit inside the right wall.
        Engine.Frame(0.1f, "Fire1");
        Assert.Equal(x + 1, player.position.x, 4);
        Assert.Equal(20, player.rotation.eulerAngles.z);
        for (int i = 0; i < 4; i++) Engine.Frame(0.1f);
        Assert.Equal(o * a - 1.5f, player.position.x, 4);
        Assert.Equal(0, player.rotation.eulerAngles.z);
        Engine.Frame(0.1f, "Fire1");
        Assert.Equal(o * a - 2.5f, player.position.x, 4);
    }

    [Fact]
    public void Fire1WhileRollingIsIgnored()
    {
        var player = Load("Menu");
        var x = player.position.x;
        Engine.Frame(0.1f, "Fire1");
        Engine.Frame(0.1f, "Fire1");
        // A Fire1 during a roll adds no extra move, so after two frames the player is only two
        // units on.
        Assert.Equal(x + 2, player.position.x, 4);
    }

    [Fact]
    public void CoinsAndSpikesFallAndAreDroppedAgain()
    {
        Load("Game");
        Transform coin = Find("Coins"), spike = Find("Spikes");
        // Copies wait at y 8, that is o + 3; coins sit at |x| up to 1.8125 and spikes at |x| 2.25,
        // scaled 4 to 6 wide.
        Assert.Equal(o + 3, coin.position.y);
        Assert.InRange(Math.Abs(coin.position.x), 0, o * a - 1);
        Assert.Equal(o + 3, spike.position.y);
        Assert.Equal(o * a - a, Math.Abs(spike.position.x));
        Assert.InRange(spike.localScale.x, 4, 6);
        Engine.Frame(0.1f);
        Assert.True(coin.position.y < o + 3 && spike.position.y < o + 3);
        // Below the bottom edge, at -5.1, both are gone after the next frame, and new ones are
        // dropped four seconds later.
        coin.position = new Vector3(0, -o - 0.1f, 0);
        spike.position = new Vector3(spike.position.x, -o - 0.1f, 0);
        Engine.Frame(0.1f);
        Assert.Null(Find("Coins"));
        Assert.Null(Find("Spikes"));
        Engine.Frame(4);
        Assert.NotNull(Find("Coins"));
        Assert.NotNull(Find("Spikes"));
    }

    [Fact]
    public void ACaughtCoinScores()
    {
        Load("Game");
        Hit("Coins");
        Assert.Null(Find("Coins"));
        Assert.Equal("Score:1", Text);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ASpikeEndsTheGame()
    {
        var player = Load("Game");
        Hit("Spikes");
        Assert.True(GameObject.FindGameObjectWithTag("GameOver").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Menu", Object.FindObjectsOfType<Button>().Single().gameObject.name);
        var x = player.position.x;
        float coin = Find("Coins").position.y, spike = Find("Spikes").position.y;
        Engine.Frame(0.1f, "Fire1");
        Engine.Frame(0.1f);
        Assert.Equal(x, player.position.x);
        Assert.Equal(coin, Find("Coins").position.y);
        Assert.Equal(spike, Find("Spikes").position.y);
    }

    [Fact]
    public void TheMenuHasNoGameOverToShow()
    {
        Load("Menu");
        General.NowGameOver();
        Engine.Frame(0);
        Assert.Equal("Start", Object.FindObjectsOfType<Button>().Single().gameObject.name);
    }

    [Fact]
    public void ThePlayerSpeedsUpAfterFiveSecondsUntilTheGameIsOver()
    {
        var printed = new StringWriter();
        Console.SetOut(printed);
        var player = Load("Menu");
        // After 5.1 s the speed is 12, so a 0.1 s Fire1 frame moves 1.2 units and one line is
        // printed.
        Engine.Frame(5.1f);
        var x = player.position.x;
        Engine.Frame(0.1f, "Fire1");
        Assert.Equal(x + 1.2f, player.position.x, 4);
        Assert.Equal("Player Speed:12", printed.ToString().Trim());
        Load("Game");
        Hit("Spikes");
        // Once a game ends on a spike, the next game rolls at the old rate of 1 unit per 0.1 s
        // frame.
        player = Load("Game");
        x = player.position.x;
        Engine.Frame(0.1f, "Fire1");
        Assert.Equal(x + 1, player.position.x, 4);
    }

    [Fact]
    public void TheMenuShowsTheHighScoreUntilQuit()
    {
        Load("Game");
        Hit("Coins");
        Hit("Spikes");
        Click();
        Assert.Equal("High Score:1", Text);
        Application.Quit();
        Load("Menu");
        Assert.Equal("High Score:0", Text);
    }

    [Fact]
    public void ButtonsSwitchScenes()
    {
        Load("Game");
        Hit("Spikes");
        Click();
        Assert.NotNull(Find("HighScore"));
        // Menu's button opens the menu, and Start's opens a fresh game with score 0 and no game
        // over.
        Click();
        Assert.Equal("Score:0", Text);
        Assert.False(General.IsGameOver());
    }

    [Fact]
    public void TheFaceKeepsOnThePlayer()
    {
        var player = Load("Menu");
        Engine.Frame(0.1f, "Fire1");
        var face = Object.FindObjectsOfType<Sprites>().Single().transform.position;
        Assert.Equal(player.position.x, face.x);
        // The face stays half a unit above the player, even during a roll.
        Assert.Equal(player.position.y + 0.5f, face.y);
    }
}
