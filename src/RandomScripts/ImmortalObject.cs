using UnityEngine;

public class ImmortalObject : MonoBehaviour {
	
	public static ImmortalObject immortal;
	
	/// <summary>
	/// The first instance persists across scene loads. Copies created when a scene reloads destroy
	/// themselves.
	/// </summary>
	void Awake() {
		if (immortal != null) {
			Destroy(this.gameObject);
		}
		else {
			immortal = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
