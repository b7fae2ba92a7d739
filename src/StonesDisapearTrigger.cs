/*
 * When the player touches it, adds XForce to the player's per-click Force.x for the rest of the
 * scene and destroys itself.
 */
using UnityEngine;

public class StonesDisapearTrigger : MonoBehaviour {

	public int XForce;

	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController>().Force.x +=XForce;
			Destroy(gameObject);
		}
	}
}
