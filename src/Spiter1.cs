/*
 * Enemy that slides to Spiter1Target over 30 frames, with move and idle animator triggers, once
 * the Target is more than Distance to its right in x. GoToHome slides it back to Spiter1Home the
 * same way. Touching the player kills the player.
 */
using UnityEngine;
using System.Collections;

public class Spiter1 : MonoBehaviour {

	public float Distance;
	public Transform Target;
	public Transform Spiter1Target;
	public Transform Spiter1Home;
	private Animator _animator;
	private Rigidbody2D _rigidbody2D;
	private bool _isTriggered;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_isTriggered = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!_isTriggered) {
			// The difference is signed, so this fires only when the target has passed this
			// object's x by more than Distance.
			float _distance = Target.transform.position.x - transform.position.x;
			if(_distance > Distance){
				_isTriggered = true;
				// The flag makes this happen only once.
				StartCoroutine("GoToTarget", Spiter1Target);
			}
		}
	}

	public IEnumerator GoToTarget(Transform point){
		_animator.SetTrigger ("move");
		int frames = 30;
		// Interpolates from the position at the start of the slide, while the point's position is
		// read again each frame.
		Vector3 start = transform.position;
		for (int i = 0; i < frames; i++) {
			// The last step, at i of 29, lands on the point.
			float x = Mathf.Lerp(start.x,point.position.x,(float)(i+1)/frames);
			float y = Mathf.Lerp(start.y,point.position.y,(float)(i+1)/frames);
			// Sets the transform directly each frame and keeps z.
			transform.position = new Vector3(x,y,transform.position.z);
			yield return null;
		}
		_animator.SetTrigger ("idle");
	}

	/// <summary>
	/// Starts the same 30-frame slide toward the home point.
	/// </summary>
	public void GoToHome(){
		StartCoroutine("GoToTarget", Spiter1Home);
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController>().KillPlayer();
		}
	}
}
