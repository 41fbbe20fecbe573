using UnityEngine;

/// <summary>
/// Plays "Bee" while alive and "Die" after a lost round.
/// </summary>
public class Bee : MonoBehaviour {
	
	public Animator anim;
	
	// Use this for initialization
	void Start () {
		anim.Play("Bee");
	}

	public void Die() {
		anim.Play("Die");
	}

	public void Alive() {
		anim.Play("Bee");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
