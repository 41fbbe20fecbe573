using UnityEngine;
using UnityEngine.EventSystems;

public class WorldInteractionsBackHome : MonoBehaviour {
	
	public bool allowedToClick;

	private GameManagerBackHome p_gameManager;

	void GetInteraction() {

		Ray screenRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;

		if (Physics.Raycast(screenRay, out hitInfo, Mathf.Infinity)) {

			GameObject newO = hitInfo.collider.gameObject;
			while (newO.transform.parent != null && newO.CompareTag("Interactable Objects") == false) {
				newO = newO.transform.parent.gameObject;
				
				if (newO.CompareTag("Interactable Objects")) {
					break;
				}
			}

			if (newO.CompareTag("Interactable Objects")) {
				p_gameManager.SetMove(int.Parse(newO.name));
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
