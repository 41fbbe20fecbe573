using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game from the logo, through the example's scenes and commands, each test with its own save folder.
public abstract class Play : IDisposable
{
    /// <summary>
    /// Each test gets a fresh save folder, and Dispose deletes it, so no score or played day
    /// carries over into another test.
    /// </summary>
    protected readonly string folder = Directory.CreateTempSubdirectory("brain-games-").FullName;
    protected readonly StringWriter console = new StringWriter();
    /// <summary>
    /// Kept so that Dispose can put the real console back after the test has captured its output.
    /// </summary>
    readonly TextWriter standardOutput = Console.Out;

    protected Play()
    {
        // This is set before Start, so every load and save the game makes goes to this test's
        // folder.
        Application.persistentDataPath = folder;
        Console.SetOut(console);
    }

    public void Dispose()
    {
        Console.SetOut(standardOutput);
        // The static engine is cleared before the folder goes, so the next test starts from
        // nothing.
        Engine.Reset();
        Directory.Delete(folder, true);
    }

    // Starts at the logo and waits for the main menu.
    protected void Start(int width = 1080, int height = 1920)
    {
        Host.Start(width, height);
        Engine.Run(3.1f);
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    protected static readonly Dictionary<string, string> Menus = new Dictionary<string, string>
    {
        ["MemoryMatrix"] = "MenuOne", ["ShadowMatch"] = "MenuTwo", ["Snowflake"] = "MenuSnowflake",
        ["MemoryMatch"] = "MenuMemoryMatch", ["BackHome"] = "MenuBackHome",
    };

    /// <summary>
    /// Any name not listed, BackHome included, reads the back-home score.
    /// </summary>
    protected static int Score(string game) => game switch
    {
        "MemoryMatrix" => Player.memoryMatrixScore,
        "ShadowMatch" => Player.shadowMatchScore,
        "Snowflake" => Player.snowFlakeScore,
        "MemoryMatch" => Player.memoryMatchScore,
        _ => Player.backHomeScore,
    };

    protected bool Do(string command) => Host.Do(command, console);

    protected static Player Player => GameObject.Find("_Player").GetComponent<Player>();

    /// <summary>
    /// Only active objects count. This returns null when no active object has a T.
    /// </summary>
    protected static T Find<T>() => Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    // Turned over, showing its face.
    protected static bool FaceUp(GameObject card) => Quaternion.Angle(Quaternion.identity, card.transform.rotation) > 179;

    // Runs the game until the condition holds, for half a minute at the most.
    protected static void RunUntil(Func<bool> condition)
    {
        // The condition is checked before each frame, so one that already holds runs no frame at
        // all. At 1500 frames for 30 s, this is 50 frames a second.
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 1500, "waited 30 s in vain");
            Engine.Frame();
        }
    }

    // Taps a game in the main menu; its scene starts.
    protected void Enter(string game)
    {
        Do("tap " + game);
        // One frame lets the tapped game's scene load.
        Engine.Frame();
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    protected void Open(string game)
    {
        Enter(game);
        RunUntil(Ready(game));
    }

    // Whether the round has been shown and the game waits for the player.
    protected static Func<bool> Ready(string game) => game switch
    {
        "MemoryMatrix" => () => Find<GameManagerOne>().showHint.finishCocoutine && Find<GameManagerOne>().interaction.allowedToClick,
        "ShadowMatch" => () => Find<GameManagerTwo>().interaction.allowedToClick,
        "Snowflake" => () => Find<GameManagerSnowflake>().menu.yesButton.interactable,
        "MemoryMatch" => () => Find<GameManagerMemoryMatch>().interaction.allowedToClick,
        _ => () => Find<GameManagerBackHome>().interaction.allowedToClick && !Find<GameManagerBackHome>().menu.winLose.gameObject.activeSelf,
    };

    // Plays one round to a loss, as a player would.
    protected void Lose(string game)
    {
        switch (game)
        {
            case "MemoryMatrix":
                LevelGeneratorOne level = Find<GameManagerOne>().levelGenerator;
                // The first of the 49 squares that is not in the click order is a wrong tap.
                Do("tap " + Enumerable.Range(0, 49).First(i => !level.clickOrder.Contains(i)));
                break;
            case "ShadowMatch":
                // With six choices, the next index round the circle always differs from the
                // answer.
                Do("tap " + (Find<GameManagerTwo>().levelGenerator.answer + 1) % 6);
                break;
            case "Snowflake":
                // Pressing the opposite of sameAnswer always gives a wrong reply.
                Do("press GameManagerSnowflake.WinLose " + !Find<GameManagerSnowflake>().levelGenerator.sameAnswer);
                break;
            case "MemoryMatch":
                int[] map = Find<GameManagerMemoryMatch>().levelGenerator.questMap;
                // Cards of pair 1 and pair 2 never match.
                Do("tap " + Array.IndexOf(map, 1));
                Do("tap " + Array.IndexOf(map, 2));
                break;
            default:
                LevelGeneratorBackHome path = Find<GameManagerBackHome>().levelGenerator;
                Do("tap " + Enumerable.Range(0, 44).First(i => !path.clickOrder.Contains(i)));
                break;
        }
        // This leaves time for the loss to be shown and saved.
        Engine.Run(3.5f);
    }

    protected void WinMemoryMatrix()
    {
        // The loop runs over a copy, so taps may change clickOrder without breaking it.
        foreach (int square in Find<GameManagerOne>().levelGenerator.clickOrder.ToList())
            Do("tap " + square);
        Engine.Run(3.5f);
    }
}
