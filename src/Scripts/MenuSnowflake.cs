/*
 * Drives the pause, score and instruction panels of the snowflake game, switching which panel is
 * visible and hiding the snowflake holders while a menu covers them. Init must be called with the
 * game manager before any button handler, because those handlers reach the holders and Restart
 * through it. WaitForButton keeps the pause button disabled until the yes button becomes
 * interactable again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSnowflake : MonoBehaviour
{
    #region Public Variables
    public GameObject pauseScorePanel;
    public GameObject pauseMenuPanel;
    public GameObject instructionPanel;
    public Text scoreText;
    public Text addScore;
    public Button pauseButton;
    public Button yesButton;
    public Button noButton;
    #endregion

    #region Private Variables
    private GameManagerSnowflake p_gameManager;
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void WaitForButton()
    {
        StartCoroutine(PauseButtonWait());
    }

    IEnumerator PauseButtonWait()
    {
        pauseButton.interactable = false;
        while (!yesButton.interactable)
        {
            // The yes button is checked once per second, so the pause button can return up to a
            // second after the yes button is enabled.
            yield return new WaitForSeconds(1);
        }
        pauseButton.interactable = true;
    }

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerSnowflake>();

        pauseScorePanel.SetActive(true);
        pauseMenuPanel.SetActive(false);
        addScore.gameObject.SetActive(false);
    }

    public void PauseButton()
    {
        pauseScorePanel.SetActive(false);
        pauseMenuPanel.SetActive(true);
        // Deactivating the parent of the first holder hides every holder that shares that parent,
        // so snowflakes cannot be seen while paused.
        p_gameManager.holder[0].transform.parent.gameObject.SetActive(false);
    }

    public void ResumeButton()
    {
        pauseScorePanel.SetActive(true);
        pauseMenuPanel.SetActive(false);
        p_gameManager.holder[0].transform.parent.gameObject.SetActive(true);
    }

    public void Restart()
    {
        pauseMenuPanel.SetActive(false);
        pauseScorePanel.SetActive(true);
        p_gameManager.holder[0].transform.parent.gameObject.SetActive(true);
        p_gameManager.Restart();
    }

    public void Instruction()
    {
        pauseScorePanel.SetActive(false);
        pauseMenuPanel.SetActive(false);
        instructionPanel.SetActive(true);
    }

    public void BackToPauseMenu()
    {
        instructionPanel.SetActive(false);
        // Reuses PauseButton so leaving the instructions restores the same state as pausing.
        PauseButton();
    }

    public void Quit()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
