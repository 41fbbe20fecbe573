using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

//----------------------------------------
// WorldInteraction for shadow match.
//
public class WorldInteractionsTwo : MonoBehaviour 
{
	public bool allowedToClick;

	GameManagerTwo p_gameManager;

	//----------------------------------------
	// Handle a click on an object.
	void GetInteraction ()
	{
		// Needs a camera tagged MainCamera and hits only 3D colliders.
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit;

		if ( Physics.Raycast( ray, out hit, Mathf.Infinity ) ) 
		{
			// Get objects.
			GameObject hitObject = hit.collider.gameObject;
			// Get the topmost interactable object a click was detected on.
			while ( hitObject.transform.parent != null && !hitObject.CompareTag("Interactable Objects") )
			{
				hitObject = hitObject.transform.parent.gameObject;
				// Found 'Interactable Objects' object, rerturn.
				if ( hitObject.CompareTag("Interactable Objects"))
				{
					break;
				}
			}

			// Found 'Interactable Objects' object.
			if ( hitObject.CompareTag("Interactable Objects"))
			{
				// Cleared before scoring so each round takes one answer. ShowingAnswerTime sets it
				// again.
				allowedToClick = false;

				// Matched.
				if ( p_gameManager.levelGenerator.answer == int.Parse( hitObject.name ))
				{
					StartCoroutine( p_gameManager.ChangeScore( 10 ));
				}
				// No matched.
				else
				{
					StartCoroutine( p_gameManager.ChangeScore( -5 ));
				}

			} 
			else { // Non-interactable object.
			}
		}
	}

	//----------------------------------------
	// Get the game manager.
	public void Init ( GameObject gameManager )
	{
		p_gameManager = gameManager.GetComponent<GameManagerTwo>();
	}

	//----------------------------------------
	// Start.
	void Start () 
	{	
		allowedToClick = false;
	}
	
	//----------------------------------------
	// Update.
	void Update () 
	{	
		if ( allowedToClick ) {
			// Editor.
			if ( Application.platform == RuntimePlatform.WindowsEditor )
			{
				if ( Input.GetMouseButtonDown( 0 ) && !EventSystem.current.IsPointerOverGameObject() )
				{
					GetInteraction();
				}
			} // Android.
			else if ( Application.platform == RuntimePlatform.Android ) {
				if ( Input.touchCount > 0 )
				{		
					// Fires on touch release. Touches over UI elements are ignored.
					if ( Input.GetTouch( 0 ).phase == TouchPhase.Ended && !EventSystem.current.IsPointerOverGameObject() )
					{
						GetInteraction();
					}
				}
			}
		}
	}
}
