/*
 * Holds a calendar cell's digit anchors and smiley object, and swaps the material of the first
 * child's Square child to mark or unmark today.
 */
using UnityEngine;

public class Square : MonoBehaviour {

	public GameObject digit;
	public GameObject tenthDigit;
	public GameObject smileyFace;

	public Material normal;
	public Material border;
	public Material smile;
	public Material sad;
	
	// Use this for initialization
	void Start () {
	}
	
	public void Bordered() {
		gameObject.transform.GetChild(0).Find("Square").GetComponent<Renderer>().material = border;
	}
	
	public void Normal() {
		gameObject.transform.GetChild(0).Find("Square").GetComponent<Renderer>().material = normal;
	}

	// Update is called once per frame
	void Update () {
	}
}
