/*
 * Holds the main menu actions: load a scene by name, open a fixed store web page, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour 
{
    public void ChangeScene(string name)
    {
        // WorldInteractionsMainMenu passes the tapped object's name here, so that name must match
        // a scene.
        SceneManager.LoadScene(name);
    }

    public void ShowLinkToMyGame()
    {
        Application.OpenURL("http://play.google.com/store/apps/developer?id=Sample%20Game%20Studio&hl=en");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    // Use this for initialization
    void Start () 

    {
        
    }
	
	// Update is called once per frame
	void Update () 

    {
		
	}
}
