/*
 * Tags its own object as Bomb at start, and kills the player when it collides with anything tagged
 * Player.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.tag = "Bomb";
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController> ().KillPlayer ();
			Debug.Log ("kill player by bomb");
		}
	}
}
