/*
 * Destroys this stone when it collides with an object named exactly StonePlatform.
 */
using UnityEngine;

public class Stone : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.name == "StonePlatform") {
			Destroy(gameObject);
		}
	}
}
