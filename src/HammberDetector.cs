/*
 * Kills the player on collision only when their relative vertical speed is above 1, so a slow
 * touch does nothing.
 */
using UnityEngine;

public class HammberDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			if(Mathf.Abs(coll.relativeVelocity.y) > 1.0f){
				coll.gameObject.GetComponent<PlayerController>().KillPlayer();
			}
		}
	}
}
