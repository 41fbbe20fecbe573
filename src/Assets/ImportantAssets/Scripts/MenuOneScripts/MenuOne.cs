/*
 * Drives the pause, instruction and score panels of the sequence-memory game, using the
 * GameManagerOne that Init stores; Init must run before any button handler. Pausing hides the
 * whole square pool and resuming shows it again. Restart cancels running animations and builds a
 * fresh round. WaitForButton keeps the pause button disabled while ShowHintOne reports its
 * animation as unfinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuOne : MonoBehaviour 
{
    public GameObject pauseScorePanel;
    public GameObject pauseMenuPanel;
    public GameObject instructionPanel;

    public Text scoreText;
    /// <summary>
    /// GameManagerOne shows this label only while a score change is displayed.
    /// </summary>
    public Text addScore;
    GameManagerOne p_gameManager;
    public Button pauseButton;

	// Use this for initialization
	void Start () 

    {
        pauseButton.interactable = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void WaitForButton()
    {
        StartCoroutine(PauseButtonWait());
    }

    /// <summary>
    /// Polls once a second, so the button may re-enable up to a second after the animation ends.
    /// </summary>
    IEnumerator PauseButtonWait()
    {
        pauseButton.interactable = false;
        while (!p_gameManager.showHint.finishCocoutine)
        {
            yield return new WaitForSeconds(1);
        }
        pauseButton.interactable = true;
        StopCoroutine(PauseButtonWait());
    }

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerOne>();
        pauseScorePanel.SetActive(true);
        pauseMenuPanel.SetActive(false);
        addScore.gameObject.SetActive(false);
    }

    public void PauseButton()
    {
        // The squares sit under the pool object, so disabling it hides the board without changing
        // the squares' state.
        p_gameManager.poolManager.gameObject.SetActive(false);
        pauseScorePanel.SetActive(false);
        pauseMenuPanel.SetActive(true);
    }

    public void ResumeButton()
    {
        p_gameManager.poolManager.gameObject.SetActive(true);
        pauseScorePanel.SetActive(true);
        pauseMenuPanel.SetActive(false);
    }

    public void Restart()
    {
        // Stopping GameManagerOne's coroutines cancels a pending ChangeScore, which would
        // otherwise start another new map after this one.
        p_gameManager.StopAllCoroutines();
        p_gameManager.showHint.StopAllCoroutines();
        // Sequence squares are stopped and reset here; InitNewMap then resets every square's
        // rotation and material.
        for (int i = 0; i < p_gameManager.levelGenerator.clickOrder.Count; i++)
        {
            p_gameManager.poolManager.squareList[p_gameManager.levelGenerator.clickOrder[i]].GetComponent<InteractableOne>().StopAllCoroutines();
            p_gameManager.poolManager.squareList[p_gameManager.levelGenerator.clickOrder[i]].GetComponent<InteractableOne>().ResetRotation();
        }
        pauseScorePanel.SetActive(true);
        pauseMenuPanel.SetActive(false);
        p_gameManager.InitNewMap();
    }

    public void Instruction()
    {        
        instructionPanel.SetActive(true);
        pauseScorePanel.SetActive(false);
        pauseMenuPanel.SetActive(false);       
    }

    public void BackToPauseMenu()
    {
        instructionPanel.SetActive(false);    
        // Returns to the pause layout, which also keeps the board hidden.
        PauseButton();
    }

    public void Quit()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
