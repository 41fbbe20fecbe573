/*
 * Runs a pair-matching round. After a five-second countdown, every card with a non-zero questMap
 * value is shown for three seconds and then hidden, and the player picks cards two at a time.
 * SetPick compares each pair by questMap value: a match counts a pair and finding all pairs wins,
 * while any mismatch ends the round as a loss. Either result adjusts the score through the Player
 * component, records the play date and runs ChangeScore, which restarts the menu and calls
 * StartGame for the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManagerMemoryMatch : MonoBehaviour 
{

    public PoolManagerMemoryMatch poolManager;
    public WorldInteractionsMemoryMatch interaction;
    public MenuMemoryMatch menu;

    /// <summary>
    /// Supplies questMap, the card values SetPick compares, and numberofSquare, the card count.
    /// </summary>
    public LevelGeneratorMemoryMatch levelGenerator = new LevelGeneratorMemoryMatch();

    public Sprite[] matchingSprite = new Sprite[15];

    /// <summary>
    /// Holds the first card of the current pair; it never keeps more than one index.
    /// </summary>
    List<int> previousPick = new List<int>();

    GameObject p_player;
    GameObject p_ads;
    /// <summary>
    /// Counts the pairs matched this round; StartGame resets it.
    /// </summary>
    int pickedPair;

    public GameObject timeCountDown;

	// Use this for initialization
	void Start () 
    {

        // Every Player use in this class is null-checked, so the scene also runs without a _Player
        // object.
        p_player = GameObject.Find("_Player");
        p_ads= GameObject.Find("_Ads");
        poolManager.Init();
        interaction.Init(this.gameObject);
        levelGenerator.Init(this.gameObject);
        menu.Init(this.gameObject);
        menu.pauseButton.interactable = true;

        StartGame();
    }

    public void StartGame()
    {
        // Player stat will be handle in here

        // check if playerhasactive
        if (p_player != null)
        {
            menu.scoreText.text = p_player.GetComponent<Player>().memoryMatchScore.ToString();
            levelGenerator.StartGame(p_player.GetComponent<Player>().memoryMatchScore);
        }
        else
        {
            // Without a player, the layout is generated as for a score of 300.
            levelGenerator.StartGame(300);
        }
        pickedPair = 0;
        StartCoroutine(ReadyTime());
    }

    /// <summary>
    /// pick is a card index; the first call of a pair only stores it, and the second decides the
    /// outcome.
    /// </summary>
    public void SetPick(int pick)
    {
        if (previousPick.Count> 0)
        {
            if (levelGenerator.questMap[pick] == levelGenerator.questMap[previousPick[0]])
            {
                previousPick.Clear();
                pickedPair++;
                // For example, with 12 cards the round is won on the sixth matched pair.
                if (pickedPair == levelGenerator.numberofSquare / 2)
                {
                    if (p_player != null)
                    {
                        p_player.GetComponent<Player>().memoryMatchScore += 10;

                        p_player.GetComponent<Player>().sal.playerMemoryMatchScore= p_player.GetComponent<Player>().memoryMatchScore;
                        p_player.GetComponent<Player>().sal.SaveDataToFile();
                    }

                    SaveDateHistory();

                    interaction.allowedToClick = false;
                    menu.winLose.text = "YOU WIN";
                    StartCoroutine(ChangeScore(10));
                }
            }
            else
            {
                // One mismatched pair loses the whole round: 5 points are taken, floored at zero.
                previousPick.Clear();
                if (p_player != null)
                {
                    p_player.GetComponent<Player>().memoryMatchScore-=5;
                    if (p_player.GetComponent<Player>().memoryMatchScore < 0)
                    {
                        p_player.GetComponent<Player>().memoryMatchScore = 0;
                    }

                    p_player.GetComponent<Player>().sal.playerMemoryMatchScore = p_player.GetComponent<Player>().memoryMatchScore;
                    p_player.GetComponent<Player>().sal.SaveDataToFile();
                }

                SaveDateHistory();

                interaction.allowedToClick = false;
                menu.winLose.text = "YOU LOSE";
                StartCoroutine(ChangeScore(-5));
            }
        }
        else
        {
            previousPick.Add(pick);
        }
    }

    /// <summary>
    /// Writes today's date into slot todayDatePos of the Player's date arrays and of sald, marks
    /// the slot as played and saves sald.
    /// </summary>
    void SaveDateHistory()
    {
        // check which datetime for the new session to record
        if (p_player != null)
        {
            p_player.GetComponent<Player>().playedDay[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
            p_player.GetComponent<Player>().playedMonth[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
            p_player.GetComponent<Player>().playedYear[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
            p_player.GetComponent<Player>().played[p_player.GetComponent<Player>().todayDatePos] = true;


            p_player.GetComponent<Player>().sald.day[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
            p_player.GetComponent<Player>().sald.month[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
            p_player.GetComponent<Player>().sald.year[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
            p_player.GetComponent<Player>().sald.played[p_player.GetComponent<Player>().todayDatePos] = true;
            p_player.GetComponent<Player>().sald.SaveDataToFile();
        }
    }

    /// <summary>
    /// Counts the shown change toward zero by one every 0.2 seconds, so +10 runs for 2 seconds and
    /// -5 for 1. One second later it refreshes the total, hides the result text, counts a round on
    /// the ads object and starts a new round.
    /// </summary>
    IEnumerator ChangeScore(int amount)
    {
        menu.addScore.gameObject.SetActive(true);
        menu.addScore.text = amount.ToString();
        menu.winLose.gameObject.SetActive(true);
        while (amount != 0)
        {
            if (amount > 0)
            {
                amount--;
            }
            else if (amount < 0)
            {
                amount++;
            }
            menu.addScore.text = amount.ToString();
            if (amount == 0)
            {
                menu.addScore.text = string.Empty;
                menu.addScore.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1);
        if (p_player != null)
        {
            menu.scoreText.text = p_player.GetComponent<Player>().memoryMatchScore.ToString();
        }
        menu.winLose.gameObject.SetActive(false);

        if (p_ads != null)
        {
            p_ads.GetComponent<AdsScript>().AddCount();
        }
        // menu.StartGame runs first, then StartGame generates the next layout and starts the
        // countdown.
        menu.StartGame();
        StartGame();
        StopCoroutine("ChangeScore");
    }

    /// <summary>
    /// Expects timeCountDown children named "0" to "5". Each second the current digit is hidden and
    /// the next lower one shown, so the countdown lasts five seconds and "0" is hidden at the end.
    /// </summary>
    IEnumerator ReadyTime()
    {
        // Input and the pause button stay off until ShowFlippingAnim finishes.
        interaction.allowedToClick = false;
        menu.pauseButton.interactable = false;

        int count = 5;
        timeCountDown.SetActive(true);
        while(count > 0)
        {
            timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(false);
            count--;
            timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
        }
        timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(false);
        timeCountDown.SetActive(false);
        StartCoroutine(ShowFlippingAnim());
        StopCoroutine(ReadyTime());
    }

    IEnumerator ShowFlippingAnim()
    {
        for (int i = 0; i < poolManager.squareList.Count; i++)
        {
            // Cards whose questMap value is zero are left unflipped.
            if (levelGenerator.questMap[i] != 0)
            {
                poolManager.squareList[i].GetComponent<InteractableMemoryMatch>().FlipObject();
            }
        }
        yield return new WaitForSeconds(3);
        for (int i = 0; i < poolManager.squareList.Count; i++)
        {
            if (!poolManager.squareList[i].GetComponent<InteractableMemoryMatch>().interactable)
            {
                poolManager.squareList[i].GetComponent<InteractableMemoryMatch>().ResetRotation();
            }
        }
        yield return new WaitForSeconds(0.1f);
        menu.pauseButton.interactable = true;
        interaction.allowedToClick = true;
        StopCoroutine(ShowFlippingAnim());
    }

	// Update is called once per frame
	void Update () 

    {
		
	}
}
