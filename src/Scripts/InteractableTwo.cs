using UnityEngine;

//----------------------------------------
// Interactable for shadow match.
//
public class InteractableTwo : MonoBehaviour 
{
	//----------------------------------------
	// Start.
	void Start () 
	{	
	}
	
	//----------------------------------------
	// Update.
	void Update () 
	{	
	}
}
