/*
 * Builds each scene in code. Register maps every scene name to a builder and makes the prefabs
 * kept outside the scene: the Square card and the digits 0 to 9 under Prefabs/. When the engine
 * loads a scene, it runs that builder. The builder makes a camera, the scene's objects and its
 * manager, and fills the managers' and menus' fields with those objects. Small helpers create
 * positioned children, tappable objects with a tag and a collider, UI labels on one shared Canvas,
 * countdowns and the common menu.
 */
using UnityEngine;
using UnityEngine.UI;

// What the scene files would hold: the objects and the inspector fields that the scripts use,
// with blank placeholder materials, sprites and prefabs named for what they stand for.
public static class Scenes
{
    /// <summary>
    /// The order sets each game's button on the main menu, from y 4 for MemoryMatrix down to y -4
    /// for BackHome.
    /// </summary>
    public static readonly string[] Games = { "MemoryMatrix", "ShadowMatch", "Snowflake", "MemoryMatch", "BackHome" };

    public static void Register()
    {
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("MemoryMatrix", MemoryMatrix);
        Engine.AddScene("ShadowMatch", ShadowMatch);
        Engine.AddScene("Snowflake", Snowflake);
        Engine.AddScene("MemoryMatch", MemoryMatch);
        Engine.AddScene("BackHome", BackHome);

        // The card prefab gets a Box/Square child with the normal material, two digit slots 0.2 to
        // either side of centre, and a hidden smiley face below them.
        GameObject square = Engine.Prefab("Square");
        Square day = square.AddComponent<Square>();
        day.normal = new Material { name = "normal" };
        day.border = new Material { name = "border" };
        Object("Square", Object("Box", square.transform).transform).AddComponent<Renderer>().material = day.normal;
        day.digit = Object("Digit", square.transform, 0.2f);
        day.tenthDigit = Object("TenthDigit", square.transform, -0.2f);
        day.smileyFace = Object("SmileyFace", square.transform, 0, -0.3f);
        day.smileyFace.SetActive(false);
        Engine.AddResource("Prefabs/Square", square);
        // Empty prefabs named 0 to 9, which Resources.Load finds at Prefabs/0 to Prefabs/9.
        for (int i = 0; i < 10; i++)
            Engine.AddResource("Prefabs/" + i, Engine.Prefab(i.ToString()));
    }

    static void Logo()
    {
        MainCamera();
        Object("Logo").AddComponent<Logo>();
        GameObject immortal = Object("Immortal");
        immortal.AddComponent<ImmortalObject>();
        // Player and the ads object are children of Immortal, so whatever happens to Immortal when
        // a scene loads happens to them too.
        Object("_Player", immortal.transform).AddComponent<Player>();
        Object("_Ads", immortal.transform).AddComponent<AdsScript>();
    }

    static void MainMenu()
    {
        MainCamera().gameObject.AddComponent<FixedRatio>();
        MainMenu mainMenu = Object("MainMenu").AddComponent<MainMenu>();
        mainMenu.gameObject.AddComponent<WorldInteractionsMainMenu>().mainMenu = mainMenu;
        CalendarManager calendar = Object("CalendarManager").AddComponent<CalendarManager>();
        calendar.gameButton = Object("Games");
        for (int i = 0; i < Games.Length; i++)
            Tappable(Games[i], calendar.gameButton.transform, 0, 4 - i * 2);
        GameObject panel = Object("CalendarPanel");
        calendar.holder = Object("Holder", Object("Frame", panel.transform).transform, -3.6f, 3);
        // Six rows of seven day cells, 1.2 apart from the Holder's corner: cell 8 sits at (1.2,
        // -1.2).
        for (int i = 0; i < 42; i++)
            Object(i.ToString(), calendar.holder.transform, i % 7 * 1.2f, -(i / 7) * 1.2f);
    }

    static void MemoryMatrix()
    {
        MainCamera();
        Transform map = Object("01", Object("Environment").transform).transform;
        // A 7 by 7 grid centred on the 01 map: cell 0 is at (-3.6, 3.6) and cell 48 at (3.6,
        // -3.6).
        for (int i = 0; i < 49; i++)
            Object(i.ToString(), map, (i % 7 - 3) * 1.2f, (3 - i / 7) * 1.2f);
        GameObject square = Card("Square");
        square.AddComponent<InteractableOne>();
        Object("FrontBox", Object("Box", square.transform).transform).AddComponent<Renderer>();

        GameManagerOne manager = Object("GameManager").AddComponent<GameManagerOne>();
        manager.xMaterial = new Material { name = "x" };
        manager.oMaterial = new Material { name = "o" };
        manager.poolManager = Object("PoolManager").AddComponent<PoolManagerOne>();
        manager.poolManager.square = square;
        manager.interaction = Object("WorldInteractions").AddComponent<WorldInteractionsOne>();
        manager.showHint = Object("ShowHint").AddComponent<ShowHintOne>();
        manager.menuOne = Menu<MenuOne>();
    }

    static void ShadowMatch()
    {
        MainCamera();
        GameManagerTwo manager = Object("GameManager").AddComponent<GameManagerTwo>();
        PoolManagerTwo pool = manager.poolManager = Object("PoolManager").AddComponent<PoolManagerTwo>();
        pool.diamon = Engine.Prefab("diamond");
        pool.eclipse = Engine.Prefab("eclipse");
        pool.flower = Engine.Prefab("flower");
        pool.heart = Engine.Prefab("heart");
        pool.star = Engine.Prefab("star");
        pool.teardrop = Engine.Prefab("teardrop");
        GameObject answers = Object("Answers");
        manager.answerHolder = new GameObject[6];
        // Two rows of three answer slots: x is -3, 0 or 3, and y is -3.5 for slots 0 to 2 and -6.5
        // for slots 3 to 5.
        for (int i = 0; i < 6; i++)
            manager.answerHolder[i] = Tappable(i.ToString(), answers.transform, (i % 3 - 1) * 3, -3.5f - i / 3 * 3);
        manager.interaction = Object("WorldInteractions").AddComponent<WorldInteractionsTwo>();
        manager.menuTwo = Menu<MenuTwo>();
        manager.timeCountDown = CountDown();
        manager.winLose = Label("WinLose").gameObject;
    }

    static void Snowflake()
    {
        MainCamera();
        GameManagerSnowflake manager = Object("GameManager").AddComponent<GameManagerSnowflake>();
        manager.poolManager = Object("PoolManager").AddComponent<PoolManagerSnowflake>();
        manager.poolManager.shape = new[] { Engine.Prefab("flake"), Engine.Prefab("star"), Engine.Prefab("scissors") };
        GameObject holders = Object("Holders");
        manager.holder = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Holder 0 stays at the centre at full size, and holders 1 to 4 go to the corners at a
            // quarter size: 1 at (2.5, -2.5), 2 at (-2.5, -2.5), 3 at (2.5, 2.5) and 4 at (-2.5,
            // 2.5).
            manager.holder[i] = Object("Holder" + i, holders.transform, i == 0 ? 0 : (i % 2 * 2 - 1) * 2.5f, i == 0 ? 0 : (i / 3 * 2 - 1) * 2.5f);
            if (i > 0)
                manager.holder[i].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        }
        manager.interaction = Object("WorldInteractions").AddComponent<WorldInteractionsSnowflake>();
        manager.menu = Menu<MenuSnowflake>();
        // The yes and no buttons hang under the menu's score panel, so they can only be made after
        // Menu has created it.
        manager.menu.yesButton = Object("Yes", manager.menu.pauseScorePanel.transform, -2, -6).AddComponent<Button>();
        manager.menu.noButton = Object("No", manager.menu.pauseScorePanel.transform, 2, -6).AddComponent<Button>();
        manager.startGameCountDown = Label("StartCountDown");
        manager.endGameCountDown = Label("EndCountDown");
        manager.winLose = Label("WinLose");
    }

    static void MemoryMatch()
    {
        MainCamera();
        GameManagerMemoryMatch manager = Object("GameManager").AddComponent<GameManagerMemoryMatch>();
        GameObject card = Card("Card");
        card.AddComponent<InteractableMemoryMatch>();
        // The sprite renderer is what the level generator sets to show a card's face.
        card.AddComponent<SpriteRenderer>();
        manager.poolManager = Object("PoolManager").AddComponent<PoolManagerMemoryMatch>();
        manager.poolManager.square = card;
        // The array comes from the manager at its own size. It is filled with sprites named face1,
        // face2 and so on, and pair number n shows the sprite at index n - 1.
        for (int i = 0; i < manager.matchingSprite.Length; i++)
            manager.matchingSprite[i] = new Sprite { name = "face" + (i + 1) };
        manager.interaction = Object("WorldInteractions").AddComponent<WorldInteractionsMemoryMatch>();
        manager.menu = Menu<MenuMemoryMatch>();
        manager.timeCountDown = CountDown();
        // Manager and menu share one countdown: the manager holds the object and the menu holds
        // its Text.
        manager.menu.timeCountDown = manager.timeCountDown.GetComponent<Text>();
        manager.menu.winLose = Label("WinLose");
    }

    static void BackHome()
    {
        MainCamera();
        GameManagerBackHome manager = Object("GameManager").AddComponent<GameManagerBackHome>();
        manager.bee = Object("Bee");
        Bee bee = Object("Body", manager.bee.transform).AddComponent<Bee>();
        bee.anim = bee.gameObject.AddComponent<Animator>();
        // Start and end are top-level objects 15 units apart, just inside the camera's view of y
        // -8 to 8.
        manager.startPos = Object("StartPosition", null, 0, -7.5f);
        manager.endPos = Object("EndPosition", null, 0, 7.5f);
        GameObject map = Object("Map");
        for (int i = 0; i < manager.mapPosition.Length; i++)
            manager.mapPosition[i] = Tappable(i.ToString(), map.transform, (i % 4 - 1.5f) * 1.6f, (5 - i / 4) * 1.2f);
        manager.interaction = Object("WorldInteractions").AddComponent<WorldInteractionsBackHome>();
        manager.menu = Menu<MenuBackHome>();
        manager.timeCountDown = CountDown();
        manager.menu.timeCountDown = manager.timeCountDown.GetComponent<Text>();
        manager.menu.winLose = Label("WinLose");
    }

    static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        // The parent is set first, so x and y are local to it; with no parent they are world
        // coordinates.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y);
        return gameObject;
    }

    static GameObject Tappable(string name, Transform parent, float x, float y)
    {
        GameObject gameObject = Object(name, parent, x, y);
        // The tag lets the world interaction scripts climb from a hit collider to this object. The
        // collider is what rays and the host's tap command look for.
        gameObject.tag = "Interactable Objects";
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    static GameObject Card(string name)
    {
        // The same as Tappable, but for a prefab, which stays out of the scene until copies are
        // instantiated.
        GameObject card = Engine.Prefab(name);
        card.tag = "Interactable Objects";
        card.AddComponent<Collider>();
        return card;
    }

    static Camera MainCamera()
    {
        GameObject camera = Object("Main Camera");
        camera.tag = "MainCamera";
        // The camera sits ten units back looking along +z, so objects at z 0 lie in front of it
        // for raycasts. A size of 8 shows y from -8 to 8, and on a 1080 by 1920 screen x from -4.5
        // to 4.5.
        camera.transform.position = new Vector3(0, 0, -10);
        Camera main = camera.AddComponent<Camera>();
        main.orthographicSize = 8;
        return main;
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        // Without a parent, a label goes on the scene's Canvas.
        Text label = Object(name, parent ?? Canvas()).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Finds the Canvas or makes it, so every UI object of a scene shares one.
    /// </summary>
    static Transform Canvas() => (GameObject.Find("Canvas") ?? Object("Canvas")).transform;

    // A countdown whose children 0 to 5 are shown one at a time.
    static GameObject CountDown()
    {
        GameObject countDown = Label("CountDown").gameObject;
        // Six children named and labelled 0 to 5, all hidden to begin with.
        for (int i = 0; i <= 5; i++)
            Label(i.ToString(), countDown.transform, i.ToString()).gameObject.SetActive(false);
        return countDown;
    }

    // Each game's menu: the score panel with its pause button, the pause menu and the instructions.
    static T Menu<T>() where T : MonoBehaviour, new()
    {
        T menu = Object("Menu").AddComponent<T>();
        // The fields are set by name through dynamic. T must declare public fields named
        // pauseScorePanel, scoreText, pauseButton, addScore, pauseMenuPanel and instructionPanel
        // of matching types, or the assignment fails at run time.
        dynamic fields = menu;
        GameObject scorePanel = Object("PauseScorePanel", Canvas());
        fields.pauseScorePanel = scorePanel;
        fields.scoreText = Label("Score", scorePanel.transform);
        fields.pauseButton = Object("PauseButton", scorePanel.transform).AddComponent<Button>();
        fields.addScore = Label("AddScore");
        fields.pauseMenuPanel = Object("PauseMenuPanel", Canvas());
        GameObject instructions = Label("InstructionPanel", null, "How to play").gameObject;
        instructions.SetActive(false);
        fields.instructionPanel = instructions;
        return menu;
    }
}
