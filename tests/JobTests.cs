/*
 * Each test drives the game end to end, much as a player would, using the inherited Play helpers.
 * Start (or Host.Start) boots the logo, Engine.Run advances game time in seconds, Do sends "tap"
 * and "press" commands, and RunUntil steps frames until a condition holds. The tests read state
 * through Find<T>, Player and Text, and check the save files in the test's own folder. A game must
 * be entered with Enter or Open after Start, and most commands are sent only once Ready reports
 * that the round waits for input.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of the game, played from the start.
public class JobTests : Play
{
    [Fact]
    public void LogoOpensTheMainMenuAfterThreeSecondsWithThePlayerAndTheSavedScores()
    {
        // The save is written before Host.Start so the player loads it at launch; shadowMatchScore
        // is absent, so it is expected to read 0.
        File.WriteAllText(Path.Combine(folder, "data.dat"), "{\"memoryMatrixScore\":30,\"backHomeScore\":20}");
        Host.Start();
        // 2.9 s keeps the logo up, and 0.2 s more reaches 3.1 s, so the two runs bracket the
        // three-second switch to the main menu.
        Engine.Run(2.9f);
        Assert.NotNull(GameObject.Find("Logo"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Logo"));
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.NotNull(GameObject.Find("_Ads"));
        Assert.Equal((30, 20, 0), (Player.memoryMatrixScore, Player.backHomeScore, Player.shadowMatchScore));
    }

    [Fact]
    public void MainMenuOpensEachGameShowsTheLinkAndQuits()
    {
        Start();
        // Each game's tap must replace the main menu with a scene whose "Menu" object carries the
        // component that Menus maps it to; loading MainMenu directly returns for the next game.
        foreach (string game in Scenes.Games)
        {
            Do("tap " + game);
            Assert.Null(GameObject.Find("MainMenu"));
            Assert.NotNull(GameObject.Find("Menu").GetComponent(Menus[game]));
            Engine.LoadScene("MainMenu");
        }
        Do("press MainMenu.ShowLinkToMyGame");
        Assert.Contains("open http://play.google.com/store/apps/developer?id=Sample%20Game%20Studio", console.ToString());
        // QuitGame is expected to make Do report false.
        Assert.False(Do("press MainMenu.QuitGame"));
    }

    [Fact]
    public void CalendarShowsTheMonthFromSundayWithTodayBorderedAndASmileyOnEachDayPlayed()
    {
        // Day index 5 is marked played and saved before start, so square 5 alone should carry a
        // smiley.
        var played = new SaveDate();
        played.played[5] = true;
        File.WriteAllText(Path.Combine(folder, "playedData.dat"), JsonUtility.ToJson(played));
        Start();
        Assert.Null(GameObject.Find("CalendarHolder"));
        Do("press CalendarManager.HideShowCalendar");
        Assert.Null(GameObject.Find("Games"));
        Transform calendar = GameObject.Find("CalendarHolder").transform;
        // 42 squares give six rows of seven days.
        Assert.Equal(42, calendar.childCount);

        DateTime today = DateTime.Today, first = new DateTime(today.Year, today.Month, 1);
        // The square reading 1 must sit in the column of the first's DayOfWeek, with Sunday as 0.
        // If the first is a Wednesday, firstPos is 3 and square 0 shows the first minus 3 days,
        // the 29th of a 31-day previous month.
        int firstPos = Enumerable.Range(0, 7).First(i => Day(calendar.GetChild(i)) == 1);
        Assert.Equal((int)first.DayOfWeek, firstPos);
        Assert.Equal(first.AddDays(-firstPos).Day, Day(calendar.GetChild(0)));
        // Example: firstPos 3 and today the 10th give 3 + 10 - 1 = 12.
        int todayPos = firstPos + today.Day - 1;
        Assert.Equal(todayPos, Player.todayDatePos);
        for (int i = 0; i < 42; i++)
        {
            Transform square = calendar.GetChild(i);
            Assert.Equal(i == todayPos ? "border" : "normal", square.GetChild(0).Find("Square").GetComponent<Renderer>().material.name);
            Assert.Equal(i == 5, square.Find("SmileyFace").gameObject.activeSelf);
        }

        Do("press CalendarManager.HideShowCalendar");
        Assert.Null(GameObject.Find("CalendarHolder"));
        Assert.NotNull(GameObject.Find("Games"));
    }

    // The day a calendar square shows, from its digits.
    static int Day(Transform square)
    {
        // A single-digit day leaves TenthDigit with no child and adds 0. Otherwise each digit
        // child's name starts with its digit, so children named "2…" and "7…" read as 27.
        Transform digit = square.Find("Digit"), tenth = square.Find("TenthDigit");
        return (tenth.childCount == 0 ? 0 : (tenth.GetChild(0).name[0] - '0') * 10) + digit.GetChild(0).name[0] - '0';
    }

    [Fact]
    public void MemoryMatrixHintsTheSquaresAndScoresTheTaps()
    {
        Start();
        Enter("MemoryMatrix");
        GameManagerOne game = Find<GameManagerOne>();
        // ToArray copies the hint now, so it stays fixed while taps and later rounds change
        // clickOrder; a round at score 0 hints 2 or 3 squares.
        int[] hint = game.levelGenerator.clickOrder.ToArray();
        Assert.InRange(hint.Length, 2, 3);
        // The first hinted square turns face up and shows the "o" front, and by the time the round
        // is ready every square is back face down.
        RunUntil(() => FaceUp(game.poolManager.squareList[hint[0]]));
        Assert.Equal("o", game.poolManager.squareList[hint[0]].transform.GetChild(0).Find("FrontBox").GetComponent<Renderer>().material.name);
        RunUntil(Ready("MemoryMatrix"));
        Assert.DoesNotContain(game.poolManager.squareList, FaceUp);

        // Tapped again in WinMemoryMatrix, a square already turned is ignored.
        Do("tap " + hint[0]);
        // After the win, 0 + 10 gives 10, and the next round's hint has not yet finished.
        WinMemoryMatrix();
        Assert.Equal(10, Player.memoryMatrixScore);
        Assert.Equal("10", Text("Score"));
        Assert.False(game.showHint.finishCocoutine);
        RunUntil(Ready("MemoryMatrix"));

        // The round's order is kept before losing, because the loss should leave those squares
        // face up once the hint ends and half a second passes.
        int[] rest = game.levelGenerator.clickOrder.ToArray();
        Lose("MemoryMatrix");
        // A loss takes 5 points: 10 becomes 5.
        Assert.Equal(5, Player.memoryMatrixScore);
        RunUntil(() => game.showHint.finishCocoutine);
        Engine.Run(0.5f);
        Assert.All(rest, square => Assert.True(FaceUp(game.poolManager.squareList[square])));
    }

    [Fact]
    public void ShadowMatchShowsTheQuestionThenSixAnswersAndScoresTheMatch()
    {
        Start();
        Enter("ShadowMatch");
        LevelGeneratorTwo level = Find<GameManagerTwo>().levelGenerator;
        // Only the question shape for the answer index shows at first, built of four children, and
        // no answers are shown yet.
        GameObject question = level.questionShape[level.answer];
        Assert.True(question.activeInHierarchy);
        Assert.Equal(4, question.transform.childCount);
        Assert.Null(GameObject.Find("Answers"));

        RunUntil(Ready("ShadowMatch"));
        // Once ready, shape i hangs under child i of Answers, so tapping index answer picks the
        // match.
        for (int i = 0; i < 6; i++)
            Assert.Equal(GameObject.Find("Answers").transform.GetChild(i), level.questionShape[i].transform.parent);
        Do("tap " + level.answer);
        Assert.Equal("YOU WIN", Text("WinLose"));
        RunUntil(Ready("ShadowMatch"));
        Assert.Equal(10, Player.shadowMatchScore);
        Assert.Equal("10", Text("Score"));

        // Lose taps (answer + 1) % 6, always a different shape, so 10 drops to 5.
        Lose("ShadowMatch");
        Assert.Equal(5, Player.shadowMatchScore);
    }

    [Fact]
    public void SnowflakeIsWonByEnoughRightAnswersAndLostAfterAMinute()
    {
        Start();
        Open("Snowflake");
        Assert.Equal("0 / 10", Text("StartCountDown"));
        // Judged from the screen: the same when nothing but the positions changed.
        Func<string> holders = () => Regex.Replace(Host.Show("Holders"), @" \(-?[\d.]+, -?[\d.]+\)", "");
        // Each step waits 0.8 s, then answers true exactly when the holders listing is unchanged.
        // Ten right answers at score 0 win, and the counter reads "i / 10" after each.
        string before = holders();
        for (int i = 1; i <= 10; i++)
        {
            Engine.Run(0.8f);
            string after = holders();
            Do("press GameManagerSnowflake.WinLose " + (after == before));
            before = after;
            Assert.Equal(i + " / 10", Text("StartCountDown"));
        }
        Assert.Equal("YOU WIN", Text("WinLose"));
        // The 10 points are written to data.dat, and 1.1 s later the main menu returns.
        Assert.Contains("\"snowFlakeScore\":10", File.ReadAllText(Path.Combine(folder, "data.dat")));
        Engine.Run(1.1f);
        Assert.NotNull(GameObject.Find("MainMenu"));

        // The pause button, held back, comes back once the answers are open.
        Enter("Snowflake");
        // Pressing WaitForButton disables pause until the round is ready again.
        Do("press MenuSnowflake.WaitForButton");
        Assert.False(Find<MenuSnowflake>().pauseButton.interactable);
        RunUntil(Ready("Snowflake"));
        // An answer while the holders still move stops that step: they don't snap back at its end (0.7 s).
        Engine.Run(0.44f);
        Do("press GameManagerSnowflake.WinLose " + !Find<GameManagerSnowflake>().levelGenerator.sameAnswer);
        Engine.Run(0.26f);
        Assert.NotEqual(Vector3.zero, GameObject.Find("Holders").transform.position);
        // After 2.8 s the loss has taken 10 to 5 and pause is enabled again.
        Engine.Run(2.8f);
        Assert.Equal(5, Player.snowFlakeScore);
        Assert.True(Find<MenuSnowflake>().pauseButton.interactable);
        // No result shows for 55.5 s more; RunUntil then waits for the timed loss, and the main
        // menu follows 1.1 s later.
        Engine.Run(55.5f);
        Assert.Null(GameObject.Find("WinLose"));
        RunUntil(() => Text("WinLose") == "YOU LOSE");
        Engine.Run(1.1f);
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void MemoryMatchShowsTheCardsThenKeepsThePairsUp()
    {
        Start();
        Enter("MemoryMatch");
        GameManagerMemoryMatch game = Find<GameManagerMemoryMatch>();
        int[] map = game.levelGenerator.questMap;
        GameObject[] cards = game.poolManager.squareList.Where(c => c.activeSelf).ToArray();
        // The pool holds 30 cards, but a round at score 0 activates 4, that is two pairs.
        Assert.Equal(30, game.poolManager.squareList.Count);
        Assert.Equal(4, cards.Length);
        // A card's name is its index in questMap, and its sprite is "face" plus the pair number
        // found there.
        Assert.All(cards, c => Assert.Equal("face" + map[int.Parse(c.name)], c.GetComponent<SpriteRenderer>().sprite.name));
        // After 5.5 s all four show their faces, and once ready they are face down again.
        Engine.Run(5.5f);
        Assert.All(cards, c => Assert.True(FaceUp(c)));
        RunUntil(Ready("MemoryMatch"));
        Assert.DoesNotContain(cards, FaceUp);

        // Tapping both cards of pair 1, then both of pair 2, matches every pair, wins 10 and saves
        // it.
        for (int pair = 1; pair <= 2; pair++)
            foreach (int card in Enumerable.Range(0, 30).Where(i => map[i] == pair))
                Do("tap " + card);
        Engine.Run(0.5f);
        Assert.All(cards, c => Assert.True(FaceUp(c)));
        Assert.Equal("YOU WIN", Text("WinLose"));
        Assert.Equal(10, Player.memoryMatchScore);
        Assert.Contains("\"memoryMatchScore\":10", File.ReadAllText(Path.Combine(folder, "data.dat")));

        RunUntil(Ready("MemoryMatch"));
        Assert.DoesNotContain(cards, FaceUp);
        // One card of pair 1 and one of pair 2 mismatch, which loses and takes 10 to 5.
        Do("tap " + Array.IndexOf(map, 1));
        Do("tap " + Array.IndexOf(map, 2));
        Assert.Equal("YOU LOSE", Text("WinLose"));
        Assert.Equal(5, Player.memoryMatchScore);
        RunUntil(Ready("MemoryMatch"));
    }

    [Fact]
    public void BackHomeShowsThePathAndTheBeeIsTappedBackHome()
    {
        Start();
        Enter("BackHome");
        GameManagerBackHome game = Find<GameManagerBackHome>();
        int[] path = game.levelGenerator.clickOrder.ToArray();
        // While the path is shown, the bee visits each place in order and ends at endPos.
        foreach (int place in path)
            RunUntil(() => At(game.bee, game.mapPosition[place]));
        RunUntil(Ready("BackHome"));
        Assert.True(At(game.bee, game.endPos));

        // Tapping the path in reverse takes the bee home: a win worth 10, with the bee back at
        // startPos after 0.6 s.
        foreach (int place in path.Reverse())
            Do("tap " + place);
        Assert.Equal("YOU WIN", Text("WinLose"));
        Assert.Equal(10, Player.backHomeScore);
        Engine.Run(0.6f);
        Assert.True(At(game.bee, game.startPos));

        RunUntil(Ready("BackHome"));
        // The first index from 0 to 43 outside the path is tapped twice. This loses, plays the
        // "Die" state and takes 10 to 5; the next round restores "Bee".
        int wrong = Enumerable.Range(0, 44).First(i => !game.levelGenerator.clickOrder.Contains(i));
        Do("tap " + wrong);
        Do("tap " + wrong);
        Engine.Run(0.2f);
        Assert.Equal("YOU LOSE", Text("WinLose"));
        Assert.Equal("Die", GameObject.Find("Body").GetComponent<Animator>().state);
        Assert.Equal(5, Player.backHomeScore);
        RunUntil(Ready("BackHome"));
        Assert.Equal("Bee", GameObject.Find("Body").GetComponent<Animator>().state);
    }

    /// <summary>
    /// Only x and y are compared, exactly, so depth is ignored.
    /// </summary>
    static bool At(GameObject bee, GameObject place) =>
        bee.transform.position.x == place.transform.position.x && bee.transform.position.y == place.transform.position.y;

    [Theory]
    [InlineData("MemoryMatrix")]
    [InlineData("ShadowMatch")]
    [InlineData("Snowflake")]
    [InlineData("MemoryMatch")]
    [InlineData("BackHome")]
    public void EachGameMenuPausesResumesRestartsShowsTheInstructionsAndQuits(string game)
    {
        Start();
        Open(game);
        // Builds prefixes such as "press MenuOne." for the chosen game's menu component.
        string menu = "press " + Menus[game] + ".";
        Do(menu + "PauseButton");
        Assert.Null(GameObject.Find("PauseScorePanel"));
        Assert.NotNull(GameObject.Find("PauseMenuPanel"));
        Do(menu + "ResumeButton");
        Assert.NotNull(GameObject.Find("PauseScorePanel"));
        Assert.Null(GameObject.Find("PauseMenuPanel"));
        Do(menu + "PauseButton");
        Do(menu + "Instruction");
        Assert.NotNull(GameObject.Find("InstructionPanel"));
        Assert.Null(GameObject.Find("PauseMenuPanel"));
        Do(menu + "BackToPauseMenu");
        Assert.Null(GameObject.Find("InstructionPanel"));
        Assert.NotNull(GameObject.Find("PauseMenuPanel"));
        Do(menu + "Restart");
        Assert.NotNull(GameObject.Find("PauseScorePanel"));
        Assert.Null(GameObject.Find("PauseMenuPanel"));
        RunUntil(Ready(game));
        // After Quit, the calendar toggle works, which shows the main menu is back.
        Do(menu + "Quit");
        Do("press CalendarManager.HideShowCalendar");
        Assert.NotNull(GameObject.Find("CalendarHolder"));
    }

    [Fact]
    public void ScoresAndDaysPlayedSurviveARestart()
    {
        Start();
        Open("MemoryMatrix");
        WinMemoryMatrix();
        Assert.Equal(10, Player.memoryMatrixScore);

        // The second Start reuses this test's folder, so today's win should have marked today's
        // square with a smiley and kept the score of 10.
        Start();
        Do("press CalendarManager.HideShowCalendar");
        Assert.True(GameObject.Find("CalendarHolder").transform.GetChild(Player.todayDatePos).Find("SmileyFace").gameObject.activeSelf);
        Do("press CalendarManager.HideShowCalendar");
        Open("MemoryMatrix");
        Assert.Equal("10", Text("Score"));
    }

    [Fact]
    public void EveryThirdRoundShowsAnAdThatReturnsToTheMainMenu()
    {
        Start();
        Open("ShadowMatch");
        // Two lost rounds print no "ad shown" to the captured console; the third prints it and
        // returns to the main menu.
        for (int round = 0; round < 2; round++)
        {
            Lose("ShadowMatch");
            RunUntil(Ready("ShadowMatch"));
        }
        Assert.DoesNotContain("ad shown", console.ToString());
        Lose("ShadowMatch");
        Assert.Contains("ad shown", console.ToString());
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void CameraKeepsNineBySixteenOnAWiderAndANarrowerScreen()
    {
        // On 1920 × 1080 the 9:16 view takes (9/16) / (16/9) ≈ 0.316 of the width, centred at x ≈
        // 0.342, and a tap still opens BackHome.
        Start(1920, 1080);
        Rect wide = Camera.main.rect;
        Assert.Equal((0.342f, 0f, 0.316f, 1f), (MathF.Round(wide.x, 3), wide.y, MathF.Round(wide.width, 3), wide.height));
        Do("tap BackHome");
        Assert.NotNull(GameObject.Find("GameManager"));

        // On 1080 × 2400 the aspect is 0.45, so the height is 0.45 / 0.5625 = 0.8, centred at y =
        // 0.1.
        Start(1080, 2400);
        Rect narrow = Camera.main.rect;
        Assert.Equal((0f, 0.1f, 1f, 0.8f), (narrow.x, MathF.Round(narrow.y, 3), narrow.width, MathF.Round(narrow.height, 3)));
    }
}
