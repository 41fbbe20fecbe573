/*
 * Drives the shadow match loop. Start looks up the player and ads objects, initialises the menu,
 * pool, level generator and click handler, then starts the first round. Each round runs
 * ShowingAnswerTime, which builds a new set of shapes, shows only the answer group during a
 * five-second countdown, and then lays out all groups and enables clicks. ChangeScore, started by
 * the click handler, records the play date, pulses the answer group, shows and saves the score
 * change, returns every piece to the pool and starts the next round, so rounds repeat until the
 * scene is left.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

//----------------------------------------
// Game Manager for shadow match.
//
public class GameManagerTwo : MonoBehaviour
{
	GameObject p_playerObject;
    /// <summary>
    /// Ads object that may be absent; it is checked for null before its one use.
    /// </summary>
    GameObject p_ads;

    // Pool manager.
    public PoolManagerTwo poolManager;
	// Map manager.
	public LevelGeneratorTwo levelGenerator = new LevelGeneratorTwo ();
	// Answer holder.
	public GameObject[] answerHolder;
	// Container for the question and answer images.
	public WorldInteractionsTwo interaction;
	// Count down time to start.
	public GameObject timeCountDown;
	// Menu.
	public GameObject winLose;
    public MenuTwo menuTwo;
    /// <summary>
    /// False from the start of a round until the question is laid out; MenuTwo polls it to unlock
    /// the pause button.
    /// </summary>
    public bool buttonReady;

	//----------------------------------------
	// Start.
    // Initialisation of the instances and values.
    void Start ()
	{
        p_playerObject = GameObject.Find("_Player");
        p_ads = GameObject.Find("_Ads");
        // The menu is initialised before its score text is written, and the pool before StartGame,
        // whose first round draws pieces from it.
        menuTwo.Init(gameObject);
		menuTwo.scoreText.text = p_playerObject.GetComponent<Player>().shadowMatchScore.ToString();

		poolManager.Init();
		timeCountDown.SetActive( false );
		winLose.SetActive( false );
		levelGenerator.Init( gameObject );
		interaction.Init( gameObject );

		StartGame ();
	}

	//----------------------------------------
	// Starting and generating a new level.
	public void StartGame ()
	{
		StartCoroutine( ShowingAnswerTime() );
	}

	//----------------------------------------
	// Update.
	void Update ()
	{
	}

	//----------------------------------------
	// Count down ready to answer.
	IEnumerator ShowingAnswerTime ()
	{
        buttonReady = false;
        // Starts the menu's poll while buttonReady is false; the pause button unlocks once this
        // coroutine sets it true.
        menuTwo.WaitForButton();
		levelGenerator.GenerateNew();

		// timeCountDown needs children named "0" to "5"; each tick hides the current number and
		// shows the next, e.g. 5 hidden and 4 shown, down to 0, which is hidden after the loop.
		int count = 5;

		timeCountDown.SetActive( true );

		while ( count > 0 )
		{
			timeCountDown.transform.Find(count.ToString()).gameObject.SetActive( false );
			count--;
			timeCountDown.transform.Find(count.ToString()).gameObject.SetActive( true );
			yield return new WaitForSeconds ( 1.0f );
		}
		timeCountDown.transform.Find(count.ToString()).gameObject.SetActive( false );

		timeCountDown.SetActive( false );
		// Clicks open together with the full layout; the click handler clears allowedToClick on
		// its first hit, so each round takes one answer.
		interaction.allowedToClick = true;

		levelGenerator.ShowQuestion();
        buttonReady = true;
		StopCoroutine( ShowingAnswerTime() );
	}

	//----------------------------------------
	// Save update history on play data.
	void SaveDateHistory ()
	{
		// Skipped when the player object is missing.
		if ( p_playerObject != null )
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
		} else
		{
		}
	}

	//----------------------------------------
	// Change the score.
	public IEnumerator ChangeScore ( int amount )
	{
        SaveDateHistory();
        // The pulse loop ends once the summed frame times pass 0.06 seconds, but each pass waits
        // 0.5 seconds; at 60 frames a second that is about four passes, or two seconds of grow and
        // shrink.
        float countDown = 0.06f;

		winLose.SetActive( true );

		// Any positive amount is reported as a win, and zero or a negative amount as a loss.
		if ( amount > 0 ) { winLose.GetComponent<Text>().text = "YOU WIN"; } 
		else { winLose.GetComponent<Text>().text = "YOU LOSE"; }

		var enlarge = true;
		while ( countDown > 0 ) {
			countDown -= Time.deltaTime;
			if ( enlarge )
			{ levelGenerator.questionShape[levelGenerator.answer].transform.localScale += new Vector3( 0.1f, 0.1f, 0.1f ); }
			else
			{ levelGenerator.questionShape[levelGenerator.answer].transform.localScale -= new Vector3( 0.1f, 0.1f, 0.1f ); }

			enlarge = !enlarge;
			yield return new WaitForSeconds( 0.5f );
		}
		winLose.SetActive( false );

		menuTwo.addScore.gameObject.SetActive( true );
		menuTwo.addScore.text = amount.ToString();

		// The amount stays visible for about 0.8 seconds and is hidden on the fifth 0.2-second
		// tick.
		int tmp = 5;
		while ( tmp > 0 )
		{
			tmp--;
			if ( tmp == 0 )
			{
				menuTwo.addScore.text = string.Empty;
				menuTwo.addScore.gameObject.SetActive( false );
			}
			yield return new WaitForSeconds( 0.2f );
		}

        yield return new WaitForSeconds(1.0f);

        p_playerObject.GetComponent<Player>().shadowMatchScore += amount;
        // Clamped at zero, so 3 with a -5 change becomes 0.
        if( p_playerObject.GetComponent<Player>().shadowMatchScore < 0 ) { p_playerObject.GetComponent<Player>().shadowMatchScore = 0; }
        p_playerObject.GetComponent<Player>().sal.playerShadowMatchScore = p_playerObject.GetComponent<Player>().shadowMatchScore;
        p_playerObject.GetComponent<Player>().sal.SaveDataToFile();
		menuTwo.scoreText.text = p_playerObject.GetComponent<Player>().shadowMatchScore.ToString();

		// Pieces are returned only after the score is saved, and the next round begins at once.
		levelGenerator.ReturnChildToPool();
        if (p_ads != null) { p_ads.GetComponent<AdsScript>().AddCount(); }
        StartGame ();

		StopCoroutine( "ChangeScore" );
	}
}
