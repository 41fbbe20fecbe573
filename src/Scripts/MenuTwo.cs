/*
 * Handles the shadow match menu panels for pause, resume, restart, instructions and quit, and
 * keeps the pause button locked between rounds. Init stores the GameManagerTwo and must run before
 * any other call, since every button method reaches the game through it. Pausing hides the answer
 * area and resuming shows it again; restart stops the coroutines of both the game manager and the
 * click handler, returns all pieces to the pool and begins a new round.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//----------------------------------------
// Menu for shadow match.
//
public class MenuTwo : MonoBehaviour 
{
	public GameObject pauseScorePanel;
	public GameObject pauseMenuPanel;
	public GameObject instructionPanel;

	public Text scoreText;
	public Text addScore;

	GameManagerTwo p_gameManager;

    public Button pauseButton;

    //----------------------------------------
    // Start.
    void Start () 
	{	
	}
	
	//----------------------------------------
	// Update.
	void Update () 
	{	
	}

    //----------------------------------------
    // Wait for button.
    public void WaitForButton()
    {
        StartCoroutine(PauseButtonWait());
    }

    //----------------------------------------
    // Waiting for button initialisation.
    IEnumerator PauseButtonWait()
    {
        pauseButton.interactable = false;
        // Polls once a second, so the button unlocks up to one second after buttonReady turns
        // true.
        while ( !p_gameManager.buttonReady )
        {
            yield return new WaitForSeconds(1.0f);
        }
        pauseButton.interactable = true;
        StopCoroutine(PauseButtonWait());
    }

    //----------------------------------------
    // Get the game manager.
    public void Init ( GameObject gameManager )
	{
		p_gameManager = gameManager.GetComponent<GameManagerTwo>();

		pauseScorePanel.SetActive( true );
		pauseMenuPanel.SetActive( false );

		addScore.gameObject.SetActive( false );
	}

	//----------------------------------------
	// Pause button.
	public void PauseButton ()
	{
		pauseScorePanel.SetActive( false );
		pauseMenuPanel.SetActive( true );

		// Only the answer area is hidden; the game's coroutines keep running.
		p_gameManager.answerHolder[0].transform.parent.gameObject.SetActive( false );
	}

	//----------------------------------------
	// Resume button.
	public void ResumeButton ()
	{
		pauseScorePanel.SetActive( true );
		pauseMenuPanel.SetActive( false );

		p_gameManager.answerHolder[0].transform.parent.gameObject.SetActive( true );
	}

	//----------------------------------------
	// Restart button.
	public void Restart ()
	{
		pauseMenuPanel.SetActive( false );
		pauseScorePanel.SetActive( true );

		p_gameManager.StopAllCoroutines();
		// ChangeScore is started on the click handler, so it must be stopped there as well.
		p_gameManager.interaction.StopAllCoroutines();

		p_gameManager.levelGenerator.ReturnChildToPool();
		p_gameManager.StartGame();
	}

	//----------------------------------------
	// Instruction button.
	public void Instruction ()
	{
		pauseScorePanel.SetActive( false );
		pauseMenuPanel.SetActive( false );
		instructionPanel.SetActive( true );
	}

	//----------------------------------------
	// Back to pause menu.
	public void BackToPauseMenu ()
	{
		instructionPanel.SetActive( false );
		// Returns to the pause menu through PauseButton, which also hides the answer area again.
		PauseButton();
	}

	//----------------------------------------
	// Quit button.
	public void Quit ()
	{
		// Leaves by loading the scene named MainMenu.
		SceneManager.LoadScene ("MainMenu");
	}
}
