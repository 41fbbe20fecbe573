using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(DisplayTime());
	}

	/// <summary>
	/// Waits three seconds, one per loop pass, then loads MainMenu.
	/// </summary>
	IEnumerator DisplayTime() {
		int count = 3;
		
		while (count > 0) {
			count--;
			yield return new WaitForSeconds(1f);
		}

		SceneManager.LoadScene("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
