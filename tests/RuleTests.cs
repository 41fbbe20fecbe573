/*
 * Checks rules the jobs depend on: round size by score, the zero floor on losses, the Snowflake
 * goal, repeated taps and broken saves. Most tests seed data.dat with a single score, start the
 * game, and inspect the first round or the files written back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests : Play
{
    /// <summary>
    /// Writes a one-field object: Save("snowFlakeScore", 250) gives {"snowFlakeScore":250}, and
    /// every other score is absent.
    /// </summary>
    void Save(string score, int value) => File.WriteAllText(Path.Combine(folder, "data.dat"), "{\"" + score + "\":" + value + "}");

    // How many squares, places and cards a round deals for a score, and where that stops growing.
    [Theory]
    [InlineData("MemoryMatrix", "memoryMatrixScore", 150, 4, 5)]
    [InlineData("MemoryMatrix", "memoryMatrixScore", 10000, 46, 47)]
    [InlineData("BackHome", "backHomeScore", 150, 4, 5)]
    [InlineData("BackHome", "backHomeScore", 9000, 42, 43)]
    [InlineData("MemoryMatch", "memoryMatchScore", 300, 10, 10)]
    [InlineData("MemoryMatch", "memoryMatchScore", 5000, 30, 30)]
    public void EachRoundDealsMoreForAHigherScoreUpToALimit(string game, string score, int value, int least, int most)
    {
        Save(score, value);
        Start();
        Enter(game);
        // MemoryMatrix and BackHome count distinct squares or places in clickOrder; MemoryMatch
        // counts active cards.
        int dealt = game switch
        {
            "MemoryMatrix" => Find<GameManagerOne>().levelGenerator.clickOrder.Distinct().Count(),
            "BackHome" => Find<GameManagerBackHome>().levelGenerator.clickOrder.Distinct().Count(),
            _ => Find<GameManagerMemoryMatch>().poolManager.squareList.Count(c => c.activeSelf),
        };
        Assert.InRange(dealt, least, most);
        // Each pair number from 1 to most / 2 must appear exactly twice; with most 10, those are
        // pairs 1 to 5.
        if (game == "MemoryMatch")
            Assert.All(Enumerable.Range(1, most / 2), pair => Assert.Equal(2, Find<GameManagerMemoryMatch>().levelGenerator.questMap.Count(p => p == pair)));
    }

    [Theory]
    [InlineData("MemoryMatrix")]
    [InlineData("ShadowMatch")]
    [InlineData("Snowflake")]
    [InlineData("MemoryMatch")]
    [InlineData("BackHome")]
    public void ALossNeverTakesTheScoreBelowZero(string game)
    {
        Start();
        Open(game);
        Lose(game);
        // Losing at 0 must leave 0, and no minus sign may reach data.dat.
        Assert.Equal(0, Score(game));
        Assert.DoesNotContain("-", File.ReadAllText(Path.Combine(folder, "data.dat")));
    }

    [Fact]
    public void SnowflakeAsksForTenMoreRightAnswersForEveryHundredPoints()
    {
        // 250 holds two full hundreds, so the goal is 10 + 2 × 10 = 30.
        Save("snowFlakeScore", 250);
        Start();
        Open("Snowflake");
        Assert.Equal("0 / 30", Text("StartCountDown"));
    }

    [Fact]
    public void AMemoryMatchCardAlreadyFaceUpIgnoresATap()
    {
        Start();
        Open("MemoryMatch");
        int[] map = Find<GameManagerMemoryMatch>().levelGenerator.questMap;
        int first = System.Array.IndexOf(map, 1);
        // The second tap on the face-up card must be ignored, or it would break the pairing that
        // follows and the round would not win.
        Do("tap " + first);
        Engine.Run(0.5f);
        Do("tap " + first);
        Do("tap " + System.Array.LastIndexOf(map, 1));
        Do("tap " + System.Array.IndexOf(map, 2));
        Do("tap " + System.Array.LastIndexOf(map, 2));
        Assert.Equal("YOU WIN", Text("WinLose"));
        Assert.Equal(10, Player.memoryMatchScore);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("{not json")]
    public void AMissingOrMalformedSaveStartsFromZeroAndIsWrittenAgain(string content)
    {
        string scores = Path.Combine(folder, "data.dat"), days = Path.Combine(folder, "playedData.dat");
        // null leaves both files missing; otherwise both get the malformed text.
        if (content != null)
        {
            File.WriteAllText(scores, content);
            File.WriteAllText(days, content);
        }
        Start();
        // All scores start at 0 with no day played, and both files are rewritten as valid JSON
        // that parses to score 0 and 42 days.
        Assert.Equal(0, Player.memoryMatrixScore + Player.shadowMatchScore + Player.snowFlakeScore + Player.memoryMatchScore + Player.backHomeScore);
        Assert.DoesNotContain(true, Player.played);
        Assert.Equal(0, JsonUtility.FromJson<SaveData>(File.ReadAllText(scores)).memoryMatrixScore);
        Assert.Equal(42, JsonUtility.FromJson<SaveDate>(File.ReadAllText(days)).played.Length);
    }
}
