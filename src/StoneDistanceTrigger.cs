/*
 * Keeps a stone without gravity until the Target is more than Distance to its right in x. Then,
 * once only, it gives the stone normal gravity and moves it to the GroundLine layer.
 */
using UnityEngine;

public class StoneDistanceTrigger : MonoBehaviour {

	public float Distance;
	public Transform Target;
	private Rigidbody2D _rigidbody2D;
	private bool _isTriggered;

	// Use this for initialization
	void Start () {
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_isTriggered = false;
		_rigidbody2D.gravityScale = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isTriggered) {
			// The difference is signed, so the target must pass this object's x to set it off.
			float _distance = Target.transform.position.x - transform.position.x;
			if(_distance > Distance){
				_isTriggered = true;
				_rigidbody2D.gravityScale = 1.0f;
				gameObject.layer = LayerMask.NameToLayer("GroundLine");
			}
		}
	}
}
