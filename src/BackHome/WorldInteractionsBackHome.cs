/*
 * Turns a tap or click on the 3D board into a tile index for GameManagerBackHome.SetMove, but only
 * while allowedToClick is set by the game manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldInteractionsBackHome : MonoBehaviour {
	
	public bool allowedToClick;

	private GameManagerBackHome p_gameManager;

	void GetInteraction() {

		Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;

		if (Physics.Raycast(screenRay, out hitInfo, Mathf.Infinity)) {

			GameObject pick = hitInfo.collider.gameObject;
			// Climbs from the hit collider to the nearest ancestor tagged Interactable Objects, so
			// clicks on child meshes still count.
			while (pick.transform.parent != null && pick.CompareTag("Interactable Objects") == false) {
				pick = pick.transform.parent.gameObject;
				
				if (pick.CompareTag("Interactable Objects")) {
					break;
				}
			}

			if (pick.CompareTag("Interactable Objects")) {
				// The tile's name must be its integer index into mapPosition; int.Parse throws on
				// any other name.
				p_gameManager.SetMove(int.Parse(pick.name));
			}
			else {
			}
		}
	}

	// Use this for initialization
	public void Init(GameObject gameManager) {
		p_gameManager = gameManager.GetComponent<GameManagerBackHome>();
	}

	void Start () {
		allowedToClick = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (allowedToClick) {
			// Only the Windows editor (mouse press) and Android (touch end) are handled; other
			// platforms get no input. Taps over UI elements are skipped, so pressing the pause
			// button does not also hit a tile.
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject()) {
					GetInteraction();
				}
			} else {
				if (Application.platform == RuntimePlatform.Android) {
					if (Input.touchCount > 0) {
						if (Input.GetTouch(0).phase == TouchPhase.Ended && !EventSystem.current.IsPointerOverGameObject()) {
							GetInteraction();
						}
					}
				}
			}
		}
	}
}
