/*
 * Turns a tap on the board into a card pick. Update acts only while allowedToClick is true, which
 * Start clears. On Android it reacts to a touch that has just ended, in the Windows editor to a
 * mouse press, and never when the pointer is over UI. GetInteraction casts a ray from that screen
 * point and climbs from the hit collider to the tagged card. If the card is still interactable, it
 * flips the card and hands its index to the manager, so Init must have run before clicks are
 * allowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldInteractionsMemoryMatch : MonoBehaviour 
{
    public bool allowedToClick;
    private GameManagerMemoryMatch p_gameManager;

    // Use this for initialization
    void Start()
    {
        allowedToClick = false;
    }

    // A card still face down is turned up and picked; one already face up is left alone.
    void GetInteraction()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            GameObject pick = hit.collider.gameObject;

            // The climb stops at the root, so the tag is tested again below.
            while (pick.transform.parent != null && !pick.CompareTag("Interactable Objects"))
            {
                pick = pick.transform.parent.gameObject;
            }

            if (pick.CompareTag("Interactable Objects") && pick.GetComponent<InteractableMemoryMatch>().interactable)
            {
                pick.GetComponent<InteractableMemoryMatch>().FlipObject();
                // The card's name is the board index the pool gave it.
                p_gameManager.SetPick(int.Parse(pick.name));
            }
        }
    }

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerMemoryMatch>();
    }

    // Update is called once per frame
    void Update()
    {
        if (allowedToClick)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
                {
                    GetInteraction();
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && !EventSystem.current.IsPointerOverGameObject())
                {
                    GetInteraction();
                }
            }
        }
    }
}
