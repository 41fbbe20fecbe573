/*
 * Each frame, while clicking is allowed, a left click in the Windows editor or a finished first
 * touch on Android that is not over a UI element casts a 3D physics ray from the main camera
 * through Input.mousePosition. From the collider hit, it climbs the hierarchy to the nearest
 * object tagged "Interactable Objects".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldInteractionsSnowflake : MonoBehaviour
{
    #region Public Variables
    public bool allowedToClick;
    #endregion

    void GetInteraction()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            var gObj = hit.collider.gameObject;
            // The walk stops at a tagged object or at a root with no parent.
            while (gObj.transform.parent != null && !gObj.CompareTag("Interactable Objects"))
            {
                gObj = gObj.transform.parent.gameObject;
                if (gObj.CompareTag("Interactable Objects"))
                    break;
            }

            // The walk can end on an untagged root, so the tag is checked again.
            if (gObj.CompareTag("Interactable Objects"))
            {

            }
        }
    }

    // Use this for initialization
    void Start()
    {
        allowedToClick = true;
    }

    // Update is called once per frame
    void Update()
    {
        // On platforms other than these two, input is ignored.
        if (allowedToClick)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
                    GetInteraction();
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    var touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Ended && !EventSystem.current.IsPointerOverGameObject())
                        GetInteraction();
                }
            }
        }
    }
}
