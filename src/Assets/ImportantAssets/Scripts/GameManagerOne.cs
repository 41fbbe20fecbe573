/*
 * Runs a sequence-memory round on a board of 49 squares. A random set of squares is flipped one at
 * a time as a hint, and the player must then click them in the same order. GameManagerOne wires
 * the parts together in Start, and InitNewMap builds each round through LevelGeneratorOne and
 * ShowHintOne. WorldInteractionsOne turns taps into square indices for Clicked, which scores the
 * round, saves the score and play date through the Player component, and starts ChangeScore, whose
 * end begins the next round. LevelGeneratorOne's clickOrder and clicked, plus
 * interaction.allowedToClick, are the state these classes share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManagerOne : MonoBehaviour 
{
    /// <summary>
    /// Owns the 49 square objects; the square at squareList index i is named i.
    /// </summary>
    public PoolManagerOne poolManager;
    public WorldInteractionsOne interaction;
    public MenuOne menuOne;
    private GameObject p_playerObject;
    private GameObject p_ads;

    /// <summary>
    /// Holds the 49 anchor objects that Start moves the squares onto.
    /// </summary>
    private GameMapPositionOne p_gameMapPos = new GameMapPositionOne();
    /// <summary>
    /// Chooses each round's sequence; MenuOne and ShowHintOne read its clickOrder and clicked
    /// fields directly.
    /// </summary>
    public LevelGeneratorOne levelGenerator = new LevelGeneratorOne();

    public ShowHintOne showHint;
    /// <summary>
    /// xMaterial is the front face of squares outside the sequence and oMaterial of squares in it;
    /// InitNewMap reapplies both every round.
    /// </summary>
    public Material xMaterial;
    public Material oMaterial;

	// Use this for initialization
	void Start ()

    {

        // Both lookups are by scene object name; _Ads is null-checked before use, while this class
        // expects _Player to exist.
        p_playerObject = GameObject.Find("_Player");
        p_ads = GameObject.Find("_Ads");

        menuOne.scoreText.text = p_playerObject.GetComponent<Player>().memoryMatrixScore.ToString();

        // Order matters: levelGenerator.Init fills the index pool that GetRandomMap draws from,
        // and poolManager.Init must create the squares before they are positioned below or touched
        // by InitNewMap.
        levelGenerator.Init();
        p_gameMapPos.Init(GameObject.Find("Environment"));
        poolManager.Init();
        interaction.Init(this.gameObject);
        menuOne.Init(this.gameObject);

        // Square i is placed on anchor i, so a square's index, its name and its board position
        // agree.
        for (int i = 0; i < p_gameMapPos.mapPos.Length; i++)
        {
            poolManager.squareList[i].transform.position = p_gameMapPos.mapPos[i].transform.position;
        }

        for (int i = 0; i < levelGenerator.clickOrder.Count; i++)
        {
            poolManager.squareList[levelGenerator.clickOrder[i]].transform.GetChild(0).Find("FrontBox").GetComponent<Renderer>().material = oMaterial;
        }
        // The pool creates squares inactive, so they appear only from here on.
        poolManager.SetActiveInActive(true);

        showHint.Init(this.gameObject);

        // InitNewMap ends by starting the hint, which also blocks clicks until the hint finishes.
        InitNewMap();
        showHint.ShowHintMap();
    }

    /// <summary>
    /// position is the square index parsed from the clicked object's name; levelGenerator.clicked
    /// counts the correct clicks so far.
    /// </summary>
    public void Clicked(int position)
    {
        // Once clicked reaches the end of the order, further calls do nothing. This happens after
        // the last correct click, or after a miss whose reveal advances clicked.
        if (levelGenerator.clicked < levelGenerator.clickOrder.Count)
        {
            // A click is correct only when it is the next index in clickOrder, so clicking a
            // sequence square out of turn counts as a miss.
            if (levelGenerator.clickOrder[levelGenerator.clicked] == position)
            {
                levelGenerator.clicked++;
                // Completing the sequence locks input and awards 10 points; with a 5-square order
                // this fires on the fifth correct click.
                if (levelGenerator.clicked == levelGenerator.clickOrder.Count)
                {
                    interaction.allowedToClick = false;
                    p_playerObject.GetComponent<Player>().memoryMatrixScore += 10;


                    // The new score is copied into the Player's sal object and written to file
                    // before the on-screen total changes.
                    p_playerObject.GetComponent<Player>().sal.playerMemoryMatrixScore = p_playerObject.GetComponent<Player>().memoryMatrixScore;
                    p_playerObject.GetComponent<Player>().sal.SaveDataToFile();

                    SaveDateHistory();

                    StartCoroutine(ChangeScore(10));
                }
            }
            else
            {
                // A miss ends the round at once: input is locked and 5 points are taken, floored
                // at zero, so a score of 3 becomes 0 rather than -2.
                interaction.allowedToClick = false;
                p_playerObject.GetComponent<Player>().memoryMatrixScore-=5;

                if (p_playerObject.GetComponent<Player>().memoryMatrixScore < 0)
                {
                    p_playerObject.GetComponent<Player>().memoryMatrixScore = 0;
                }

                p_playerObject.GetComponent<Player>().sal.playerMemoryMatrixScore = p_playerObject.GetComponent<Player>().memoryMatrixScore;
                p_playerObject.GetComponent<Player>().sal.SaveDataToFile();


                SaveDateHistory();

                // ShowAllMap reveals the rest of the sequence, and ChangeScore waits for that
                // animation through showHint.finishCocoutine.
                showHint.ShowAllMap(position);
                StartCoroutine(ChangeScore(-5));
            }
        }
    }

    /// <summary>
    /// Writes today's day, month and year into slot todayDatePos of the Player's own date arrays
    /// and of its sald object, marks the slot as played, and saves sald. Nothing happens when no
    /// player object was found.
    /// </summary>
    void SaveDateHistory()
    {
        // check which datetime for the new session to record
        if (p_playerObject != null)
        {
            p_playerObject.GetComponent<Player>().playedDay[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
            p_playerObject.GetComponent<Player>().playedMonth[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
            p_playerObject.GetComponent<Player>().playedYear[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
            p_playerObject.GetComponent<Player>().played[p_playerObject.GetComponent<Player>().todayDatePos] = true;


            p_playerObject.GetComponent<Player>().sald.day[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
            p_playerObject.GetComponent<Player>().sald.month[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
            p_playerObject.GetComponent<Player>().sald.year[p_playerObject.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
            p_playerObject.GetComponent<Player>().sald.played[p_playerObject.GetComponent<Player>().todayDatePos] = true;
            p_playerObject.GetComponent<Player>().sald.SaveDataToFile();
        }
    }

    /// <summary>
    /// Polls once a second until the hint or reveal coroutine reports it has finished. It then
    /// shows the score change, waits another second, refreshes the total and starts the next map.
    /// </summary>
    IEnumerator ChangeScore(int amount)
    {
        while (!showHint.finishCocoutine)
        {
            yield return new WaitForSeconds(1);
        }
        menuOne.addScore.gameObject.SetActive(true);
        menuOne.addScore.text = amount.ToString();
        // The loop runs five 0.2-second steps and hides the label at the start of the fifth, so
        // the label shows for about 0.8 seconds and the loop lasts one second.
        int tmp = 5;
        while (tmp > 0)
        {
            tmp--;
            if (tmp == 0)
            {
                menuOne.addScore.text = string.Empty;
                menuOne.addScore.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1);
        // The total is read back from Player, which Clicked has already updated.
        menuOne.scoreText.text = p_playerObject.GetComponent<Player>().memoryMatrixScore.ToString();
        if (p_ads != null)
        {
            p_ads.GetComponent<AdsScript>().AddCount();
        }
        InitNewMap();
        StopCoroutine("ChangeScore");
    }

    /// <summary>
    /// Builds a fresh round. It resets all squares to their starting rotation and xMaterial, sets
    /// the sequence length from the current score, draws a new order, gives those squares oMaterial
    /// and starts the hint.
    /// </summary>
    public void InitNewMap()
    {
        // Re-enables the pool object that PauseButton hides, so a restart from the pause menu
        // shows the board again.
        poolManager.gameObject.SetActive(true);
        for (int i = 0; i < poolManager.squareList.Count; i++)
        {
            poolManager.squareList[i].GetComponent<InteractableOne>().ResetRotation();
            poolManager.squareList[i].transform.GetChild(0).Find("FrontBox").GetComponent<Renderer>().material = xMaterial;
        }

        // Must come before GetRandomMap, which draws a length between the bounds set here.
        levelGenerator.ScoreAndMinMax(p_playerObject.GetComponent<Player>().memoryMatrixScore);
        levelGenerator.GetRandomMap();
        for (int i = 0; i < levelGenerator.clickOrder.Count; i++)
        {
            poolManager.squareList[levelGenerator.clickOrder[i]].transform.GetChild(0).Find("FrontBox").GetComponent<Renderer>().material = oMaterial;
        }

        showHint.ShowHintMap();
    }

	// Update is called once per frame
	void Update ()

    {
		
	}
}

/// <summary>
/// Init finds 49 anchors named "0" to "48" under the child "01" of the given parent, and each one
/// must exist.
/// </summary>
public class GameMapPositionOne
{
    public GameObject[] mapPos = new GameObject[49];

    // Use this for initialization
    void Start ()

    {
		
	}

    public void Init(GameObject parentObject)
    {
        for (int i = 0; i < mapPos.Length; i++)
        {
            mapPos[i] = parentObject.transform.Find("01").Find(i.ToString()).gameObject;
        }
    }

    // Update is called once per frame
    void Update ()

    {
		
	}
}

/// <summary>
/// One square's flip behaviour: FlipObject turns it 180 degrees about the up axis and locks it,
/// ResetRotation snaps it back and unlocks it, and ReFlipObject animates it back and unlocks it.
/// </summary>
public class InteractableOne : MonoBehaviour 
{

    private Quaternion p_originalRotation;
    private Quaternion p_targetRotation;
    /// <summary>
    /// Measured in degrees per second, so a half turn takes 180 / 500 = 0.36 seconds.
    /// </summary>
    private float p_rotateSpeed = 500;
    /// <summary>
    /// False while the square is turned over; WorldInteractionsOne ignores squares with this flag
    /// false, so a square can be picked once per round.
    /// </summary>
    private bool p_interactable = true;
    public bool interactable { get { return p_interactable; } }

    // Use this for initialization
    void Start ()

    {

        // Captured once as the starting pose that ResetRotation and ReFlipObject return to.
        p_originalRotation = transform.rotation;
        p_targetRotation = p_originalRotation * Quaternion.AngleAxis(180, Vector3.up);
    }
	
	// Update is called once per frame
	void Update ()

    {
		
	}

    IEnumerator FlippingObject()
    {

        while (transform.rotation != p_targetRotation)
        {
            // RotateTowards never overshoots, so the loop ends when the rotation reaches the
            // target.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, p_targetRotation, p_rotateSpeed * Time.deltaTime);
            yield return null;
        }

        StopCoroutine(FlippingObject());
    }

    public void FlipObject()
    {
        if (p_interactable)
        {
            // The target is taken relative to the current rotation, and a locked square ignores
            // the call, so repeated calls cannot stack turns.
            p_targetRotation = transform.rotation * Quaternion.AngleAxis(180, Vector3.up);
            p_interactable = false;
            StartCoroutine(FlippingObject());
        }
    }

    public void ResetRotation()
    {
        p_interactable = true;
        // Snaps instantly and does not stop a flip in progress; MenuOne.Restart stops the square's
        // coroutines before calling this.
        transform.rotation = p_originalRotation;
    }

    public void ReFlipObject()
    {
        p_interactable = true;
        // Unlocks right away, while the turn back is still animating.
        p_targetRotation = p_originalRotation;
        StartCoroutine(FlippingObject());
    }
}

/// <summary>
/// Turns taps into square picks for GameManagerOne; clicking stays off until ShowHintOne finishes
/// its hint.
/// </summary>
public class WorldInteractionsOne : MonoBehaviour 
{
    public bool allowedToClick;
    private GameManagerOne p_gameManager;

    // Use this for initialization
    void Start()

    {
        allowedToClick = false;
    }

    void GetInteraction()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            GameObject pick = hit.collider.gameObject;

            // Climbs from the hit collider to the first ancestor tagged "Interactable Objects", so
            // a hit on a child mesh selects the square root. If no ancestor has the tag, the root
            // is reached and rejected below.
            while (pick.transform.parent != null && !pick.CompareTag("Interactable Objects"))
            {
                pick = pick.transform.parent.gameObject;
                if (pick.CompareTag("Interactable Objects"))
                {
                    break;
                }
            }

            if (pick.CompareTag("Interactable Objects") && pick.GetComponent<InteractableOne>().interactable)
            {
                pick.GetComponent<InteractableOne>().FlipObject();
                // The square's name is its pool index, so int.Parse yields the position Clicked
                // compares against clickOrder. The square flips before Clicked runs, so a wrong
                // pick is visibly turned.
                p_gameManager.Clicked(int.Parse(pick.name));
            }
        }
    }

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerOne>();
    }

    // Update is called once per frame
    void Update()
    {

        if (allowedToClick)
        {
            // Only two cases read input: a mouse press in the Windows editor and the end of the
            // first touch on Android. Taps over UI elements are ignored in both.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    GetInteraction();
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Ended && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                    {
                        GetInteraction();
                    }
                }
            }
        }
    }
}

/// <summary>
/// Draws each round's sequence of distinct square indices out of 49.
/// </summary>
public class LevelGeneratorOne
{

    /// <summary>
    /// Counts the sequence squares clicked correctly so far; ShowHintOne also advances it during a
    /// reveal.
    /// </summary>
    public int clicked = 0;
    int p_clickAllowed;
    /// <summary>
    /// Holds 0 for squares in the current sequence and 1 for the rest.
    /// </summary>
    public int[] questionMap = new int[49];
    public List<int> clickOrder = new List<int>();
    /// <summary>
    /// Holds all 49 indices between rounds; a draw removes entries only temporarily.
    /// </summary>
    List<int> p_clickOrderPool = new List<int>();
    /// <summary>
    /// These are bounds for the int form of Random.Range, whose upper bound is exclusive, so the
    /// defaults draw 4 or 5.
    /// </summary>
    int p_minOriginClick = 4, p_maxOriginClick = 6;

    /// <summary>
    /// Must run before GetRandomMap, because it fills the draw pool with 0 to 48.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < questionMap.Length; i++)
        {
            questionMap[i] = 1;
            p_clickOrderPool.Add(i);
        }
        clicked = 0;
        p_clickAllowed = 0;
    }

    void GetClickAllowed()
    {
        p_clickAllowed = Random.Range(p_minOriginClick, p_maxOriginClick);
    }

    public void GetRandomMap()
    {
        for (int i = 0; i < questionMap.Length; i++)
        {
            questionMap[i] = 1;
        }

        clickOrder.Clear();

        GetClickAllowed();
        clicked = 0;

        // Drawing and removing from the pool gives distinct indices in random order. The drawn
        // indices are appended back afterwards, so the pool again holds all 49.
        for (int i = 0; i < p_clickAllowed; i++)
        {
            int random = Random.Range(0, p_clickOrderPool.Count);
            clickOrder.Add(p_clickOrderPool[random]);
            questionMap[p_clickOrderPool[random]] = 0;
            p_clickOrderPool.RemoveAt(random);
        }

        for (int i = 0; i < p_clickAllowed; i++)
        {
            p_clickOrderPool.Add(clickOrder[i]);
        }
    }

    /// <summary>
    /// Every 100 points raise both bounds by 2, capped at 22 steps. A score of 250 gives bounds 6
    /// to 8, so 6 or 7 squares; 2200 and above give 46 to 48, so 46 or 47 of the 49.
    /// </summary>
    public void ScoreAndMinMax(int score)
    {
        int newOrigin = score / 100;
        if (newOrigin > 22) { newOrigin = 22; }
        p_minOriginClick = 2 + newOrigin * 2;
        p_maxOriginClick = 4 + newOrigin * 2;
    }    
}
