/*
 * Turns an object half a turn about its vertical axis with a coroutine, and can animate or snap it
 * back to its starting rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractableBackHome : MonoBehaviour {
	
	private Quaternion p_originalRotation;
	private Quaternion p_targetRotation;
	/// <summary>
	/// Degrees per second; a 180 degree flip takes about 0.36 s.
	/// </summary>
	private float p_rotateSpeed = 500f;
	private bool p_interactable = true;
	
	// Use this for initialization
	void Start () {
		p_originalRotation = transform.rotation;
		p_targetRotation = p_originalRotation * Quaternion.AngleAxis(180, Vector3.up);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator FlippingObject() {
		while (transform.rotation != p_targetRotation) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, p_targetRotation, p_rotateSpeed * Time.deltaTime);
			yield return null;
		}
		StopCoroutine(FlippingObject());
	}

	public void FlipObject() {
		// p_interactable blocks a second flip until ResetRotation or ReFlipObject runs.
		if (p_interactable) {
			p_targetRotation = transform.rotation * Quaternion.AngleAxis(180, Vector3.up);
			p_interactable = false;
			StartCoroutine(FlippingObject());
		}
	}

	public void ResetRotation() {
		p_interactable = true;
		transform.rotation = p_originalRotation;
	}

	public void ReFlipObject() {
		p_interactable = true;
		// Targets the starting rotation, so the coroutine animates back instead of turning
		// further.
		p_targetRotation = p_originalRotation;
		StartCoroutine(FlippingObject());
	}
}
