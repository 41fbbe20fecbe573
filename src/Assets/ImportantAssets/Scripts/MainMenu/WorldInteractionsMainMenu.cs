/*
 * Lets the main menu be driven by tapping 3D objects. A raycast from the pointer finds the nearest
 * ancestor tagged "Interactable Objects" of whatever was hit, and that object's name is loaded as
 * a scene through MainMenu.ChangeScene. Input is read only as a mouse press in the Windows editor
 * or the end of the first touch on Android, and never over UI elements.
 */
using UnityEngine;

public class WorldInteractionsMainMenu : MonoBehaviour 
{
    public bool allowedToClick;

    public MainMenu mainMenu;

    // Use this for initialization
    void Start()

    {
        allowedToClick = true;
    }

    void GetInteraction()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            GameObject pick = hit.collider.gameObject;

            // Climbs to the first tagged ancestor so hits on child meshes count; an untagged root
            // is ignored.
            while (pick.transform.parent != null && !pick.CompareTag("Interactable Objects"))
            {
                pick = pick.transform.parent.gameObject;
                if (pick.CompareTag("Interactable Objects"))
                {
                    break;
                }
            }

            if (pick.CompareTag("Interactable Objects"))
            {
                mainMenu.ChangeScene(pick.name);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (allowedToClick)
        {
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
