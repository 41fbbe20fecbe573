using UnityEngine;

//----------------------------------------
// Interactable Snowflake.
//
public class InteractableSnowflake : MonoBehaviour 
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
