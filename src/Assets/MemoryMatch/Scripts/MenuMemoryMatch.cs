/*
 * Switches the memory match game's UI panels between play, pause and instructions. Init must run
 * first: it stores the game manager that Restart uses, shows only the score panel and text, and
 * leaves the pause button off. Restart stops the manager's coroutines before starting a new game,
 * so none from the old game keep running. Quit asks for the main menu, which loads at the end of
 * the frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuMemoryMatch : MonoBehaviour {

	private GameManagerMemoryMatch p_gameManager;
	
	public GameObject pauseScorePanel;
	public GameObject pauseMenuPanel;
	public GameObject instructionPanel;
	
	public Text scoreText;
	public Text addScore;
	public Button pauseButton;
	public Text timeCountDown;
	public Text winLose;

	public void Init(GameObject gameManager) {
		
		p_gameManager = gameManager.GetComponent<GameManagerMemoryMatch>();
		
		pauseScorePanel.SetActive(true);
		pauseMenuPanel.SetActive(false);
		instructionPanel.SetActive(false);

		scoreText.gameObject.SetActive(true);
		addScore.gameObject.SetActive(false);
		timeCountDown.gameObject.SetActive(false);
		winLose.gameObject.SetActive(false);
		
		pauseButton.interactable = false;
	}
	
	public void StartGame() {
		pauseScorePanel.SetActive(true);
		pauseMenuPanel.SetActive(false);
		instructionPanel.SetActive(false);
	}

	public void PauseButton() {
		pauseScorePanel.SetActive(false);
		pauseMenuPanel.SetActive(true);
	}

	public void ResumeButton() {
		pauseScorePanel.SetActive(true);
		pauseMenuPanel.SetActive(false);
	}

	public void Restart() {
		p_gameManager.StopAllCoroutines();
		StartGame();
		p_gameManager.StartGame();
		pauseScorePanel.SetActive(true);
		pauseMenuPanel.SetActive(false);
	}

	public void Instruction() {
		instructionPanel.SetActive(true);
		pauseScorePanel.SetActive(false);
		pauseMenuPanel.SetActive(false);
	}

	public void BackToPauseMenu() {
		instructionPanel.SetActive(false);
		PauseButton();
	}

	public void Quit() {
		SceneManager.LoadScene("MainMenu");
	}

}
