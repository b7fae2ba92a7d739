/*
 * Keeps a stone without gravity until the player collides with it, then turns gravity on and moves
 * the stone to the GroundLine layer.
 */
using UnityEngine;

public class StoneTouchTrigger : MonoBehaviour {

	public Transform Target;
	private Rigidbody2D _rigidbody2D;
	private bool _isTriggered;
	
	// Use this for initialization
	void Start () {
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_isTriggered = false;
		_rigidbody2D.gravityScale = 0;
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Player") {
			// Later collisions with the player set the same values again.
			_rigidbody2D.gravityScale = 1.0f;
			gameObject.layer = LayerMask.NameToLayer("GroundLine");
		}
	}
}
