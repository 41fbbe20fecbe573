/*
 * Runs one timed round of the snowflake game. Start initialises the pool, level generator and
 * menu, then the StartGame coroutine counts down, unlocks the yes and no buttons, and launches
 * both the ShowAnimation slide and the 60-second EndGame timer. WinLose receives each answer,
 * compares it with the level generator's sameAnswer flag, and advances the streak or applies a
 * penalty while the current map slides away so GetNextMap can load the next one. Reaching
 * numberofWinStraightRequired wins and the timer reaching zero loses; both stop every coroutine,
 * hide the play area and quit to the main menu a second later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

//----------------------------------------
// Game Manager for Snowflake.
//

public class GameManagerSnowflake : MonoBehaviour
{
	// Pool manager.
	public PoolManagerSnowflake poolManager;

	// Map manager.
	public LevelGeneratorSnowflake levelGenerator = new LevelGeneratorSnowflake();

	// Containers for the scissors.
	public GameObject[] holder = new GameObject[4];

	// Interaction manager.
	public WorldInteractionsSnowflake interaction;

	// Player manager.
	public GameObject player;
    /// <summary>
    /// Ads object found by name in Start; its one use checks it for null, so the scene may lack it.
    /// </summary>
    GameObject p_ads;

    // Menu.
    public MenuSnowflake menu;

    // CountDown texts.
    public Text startGameCountDown;
	public Text endGameCountDown;

	public Text winLose;

    //----------------------------------------
    // Start.
    // Initialisation of the instances and values.
    void Start ()
	{
		winLose.gameObject.SetActive( false );
		// Initialised before the StartGame coroutine begins, because that coroutine generates the
		// first map.
		poolManager.Init();

		// Both lookups go by scene object name; the player object must exist, because StartGame
		// reads its Player component without a check.
		player = GameObject.Find( "_Player" );
        p_ads = GameObject.Find("_Ads");

        levelGenerator.Init( gameObject );
		menu.Init( gameObject );

		// The answer buttons stay locked during the opening countdown, and StartGame unlocks them.
		menu.yesButton.interactable = false;
		menu.noButton.interactable = false;

		StartCoroutine( StartGame () );
	}

	//----------------------------------------
	// There are single scissors on the screen when win or lose - static.
	// The single scissors always pointing to the player.
	// Win condition - there are more scissors pointing at the single center pointing scissors
	//                 than not.
	// Lose condition - Time runs out.
	//                - Speical case - "One object that is different"
	//
	// Does player response or not.
	public void WinLose ( bool answeredSame )
	{
		// Force to stop previous coroutine.
		StopCoroutine( "ChangeScore" );
		// Stops a slide still in progress so that two ShowAnimation runs never move the holder
		// parent at once; it is stopped by name, which matches how it is started.
		StopCoroutine( "ShowAnimation" );

		// An answer is correct when it matches the generator's sameAnswer flag; e.g. sameAnswer
		// true and answeredSame true counts toward the streak.
		if ( levelGenerator.sameAnswer == answeredSame )
		{
			levelGenerator.numberofWinStraight++;
			// Shows progress such as 3 / 5 in the countdown text, which is reused for the streak
			// once play begins.
			startGameCountDown.text = levelGenerator.numberofWinStraight + " / " + levelGenerator.numberofWinStraightRequired;
			StartCoroutine( "ShowAnimation" );
			// Example: with 5 required, the fifth correct answer takes the count from 4 to 5 and
			// ends the round as a win.
			if ( levelGenerator.numberofWinStraight >= levelGenerator.numberofWinStraightRequired )
			{
				SaveDateHistory();
				// The 10-point win bonus is added to the Player and saved here directly, before
				// ChangeScore is started below.
				player.GetComponent<Player>().snowFlakeScore += 10;
				player.GetComponent<Player>().sal.playerSnowFlakeScore = player.GetComponent<Player>().snowFlakeScore;
				player.GetComponent<Player>().sal.SaveDataToFile();

				StartCoroutine( ChangeScore ( 10 ) );
				// Win text.
				winLose.text = "YOU WIN";
				winLose.gameObject.SetActive( true );

				// Disable buttons.
				menu.yesButton.interactable = false;
				menu.noButton.interactable = false;
				// Stops the EndGame timer and any slide, so the lose path cannot fire after a win;
				// Quit is started afterwards so that it is not cancelled as well.
				StopAllCoroutines();

                // Counted only when the ads object was found in Start.
                if (p_ads != null) { p_ads.GetComponent<AdsScript>().AddCount(); }

                // Disable answer holder.
                holder[0].transform.parent.gameObject.SetActive( false );
				
				StartCoroutine( Quit() );
			}
		} else
		{
            // A wrong answer records the play date and starts a 5-point loss; the streak count is
            // left unchanged, and the map still slides on to the next one.
            SaveDateHistory();
            // Lose time.
            StartCoroutine( ChangeScore( -5 ) );
			StartCoroutine( "ShowAnimation" );
		}
	}

	//----------------------------------------
	// Save update history on play data.
	void SaveDateHistory ()
	{
		if ( player != null )
		{
			// Today's date is written into the Player's history arrays at todayDatePos, then the
			// same values go into its sald save object, which is written to file.
			player.GetComponent<Player>().playedDay[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
			player.GetComponent<Player>().playedMonth[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
			player.GetComponent<Player>().playedYear[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
			player.GetComponent<Player>().played[player.GetComponent<Player>().todayDatePos] = true;

			player.GetComponent<Player>().sald.day[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
			player.GetComponent<Player>().sald.month[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
			player.GetComponent<Player>().sald.year[player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
			player.GetComponent<Player>().sald.played[player.GetComponent<Player>().todayDatePos] = true;
			player.GetComponent<Player>().sald.SaveDataToFile();
		} else
		{
		}
	}

	//----------------------------------------
	// Back to main menu.
	public IEnumerator Quit ()
	{
		yield return new WaitForSeconds( 1.0f );

		menu.Quit();

		StopCoroutine( Quit() );
	}

	//----------------------------------------
	// Change the score.
	public IEnumerator ChangeScore ( int amount )
	{
		// The signed amount is shown first; the score itself changes only after the display delay.
		menu.addScore.gameObject.SetActive( true );
		menu.addScore.text = amount.ToString();

		// Five ticks of 0.2 seconds; the text is hidden on the fifth decrement, when tmp reaches
		// 0, so it stays visible for about 0.8 seconds.
		int tmp = 5;
		while ( tmp > 0 )
		{
			tmp--;
			if ( tmp == 0 )
			{
				menu.addScore.text = string.Empty;
				menu.addScore.gameObject.SetActive( false );
			}
			yield return new WaitForSeconds( 0.2f );
		}

        yield return new WaitForSeconds(1.0f);

        player.GetComponent<Player>().snowFlakeScore += amount;
        // Scores never go below zero; e.g. 3 with an amount of -5 becomes -2 and is clamped to 0.
        if( player.GetComponent<Player>().snowFlakeScore < 0 ) { player.GetComponent<Player>().snowFlakeScore = 0; }
        player.GetComponent<Player>().sal.playerSnowFlakeScore = player.GetComponent<Player>().snowFlakeScore;
        player.GetComponent<Player>().sal.SaveDataToFile();
		menu.scoreText.text = player.GetComponent<Player>().snowFlakeScore.ToString();

		StopCoroutine( "ChangeScore" );
	}

	//----------------------------------------
	// The game start.
	IEnumerator StartGame ()
	{
		menu.scoreText.text = player.GetComponent<Player>().snowFlakeScore.ToString();
		// The level generator is set up from the current score before the first map is built.
		levelGenerator.SetNumberofWinStraight( player.GetComponent<Player>().snowFlakeScore );

		levelGenerator.GenerateNewMap ();

		int count = 3;
		startGameCountDown.gameObject.SetActive( true );
		while ( count > 0 )
		{
			count--;
			startGameCountDown.text = count.ToString();
			yield return new WaitForSeconds ( 1.0f );
		}

		// After the countdown the same text shows streak progress, e.g. 0 / 5.
		startGameCountDown.text = levelGenerator.numberofWinStraight + " / " + levelGenerator.numberofWinStraightRequired;

		menu.yesButton.interactable = true;
		menu.noButton.interactable = true;

		// ShowAnimation is started by name so that WinLose can stop it by name; the 60-second
		// timer runs alongside play.
		StartCoroutine( "ShowAnimation" );
		StartCoroutine( EndGame() );
		StopCoroutine( StartGame() );
	}

	//----------------------------------------
	// Show one step closer.
	IEnumerator ShowAnimation ()
	{
		// All holders must share one parent, so moving that parent moves every holder together.
		GameObject parentObject = holder[0].transform.parent.gameObject;
		float[] choice = new float[3]{ -2.0f, 0.0f, 2.0f };

		Vector3 direction = Vector3.zero;
		do
		{
			// Each axis takes -2, 0 or 2, and the loop rejects the one all-zero pick, which leaves
			// eight directions such as (2, -2, 0).
			direction = new Vector3( choice[Random.Range( 0, choice.Length )], choice[Random.Range( 0, choice.Length )], 0.0f );
		} while ( direction.x == 0.0f && direction.y == 0.0f );

		// Four steps, each followed by a 0.1-second wait; e.g. direction (2, 0, 0) moves the
		// parent 8 units right in total.
		for ( int i = 0; i < 4; i++ )
		{
			parentObject.transform.position += direction;
			yield return new WaitForSeconds( 0.1f );
		}

		yield return new WaitForSeconds( 0.3f );

		// The next map loads only after the slide, and then the parent returns to the origin to
		// show it.
		levelGenerator.GetNextMap();
		parentObject.transform.position = Vector3.zero;

		StopCoroutine( ShowAnimation() );
	}

	//----------------------------------------
	// Restart the game.
	public void Restart ()
	{
		// Timers and slides are stopped before the holders are emptied, so none of them touches
		// objects while they are being returned.
		StopAllCoroutines();

		for ( int i = 0; i < holder.Length; i++ )
		{
			// PutObjectBackToPool must take the child out of the holder, or this loop never ends.
			while( holder[i].transform.childCount > 0 )
			{
				levelGenerator.PutObjectBackToPool( holder[i].transform.GetChild( 0 ).gameObject );
			}
		}

		StartCoroutine( StartGame() );
	}

	//----------------------------------------
	// Time countdown for correct guess.
	IEnumerator EndGame ()
	{
		// Counts down 60 seconds and displays 59 down to 0; reaching the end means the streak
		// target was not met in time.
		int count = 60;

		while ( count > 0 )
		{
			count--;
			endGameCountDown.text = count.ToString();
			yield return new WaitForSeconds ( 1.0f );
		}

		// Lose text.
		winLose.text = "YOU LOSE";
		winLose.gameObject.SetActive( true );

		// Disable buttons.
		menu.yesButton.interactable = false;
		menu.noButton.interactable = false;
		// Ends any slide still running; Quit is started afterwards so it survives this call.
		StopAllCoroutines();

		// Disable answer holder.
		holder[0].transform.parent.gameObject.SetActive( false );
		
		StartCoroutine( Quit() );

		StopCoroutine( EndGame() );
	}

	//----------------------------------------
	// Update.
	void Update ()
	{	
	}
}
