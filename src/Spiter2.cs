using UnityEngine;
using System.Collections;

/// <summary>
/// Same behaviour as Spiter1, using its own target and home points.
/// </summary>
public class Spiter2 : MonoBehaviour {

	public float Distance;
	public Transform Target;
	public Transform Spiter2Target;
	public Transform Spiter2Home;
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
		// The flag makes the move start only once.
		if (!_isTriggered) {
			float _distance = Target.transform.position.x - transform.position.x;
			if(_distance > Distance){
				_isTriggered = true;
				StartCoroutine("GoToTarget");
			}
		}
	}

	public IEnumerator GoToTarget(){
		_animator.SetTrigger ("move");
		int sec = 30;
		Vector3 start = transform.position;
		for (int i = 0; i < sec; i++) {
			// Over 30 frames; the final frame stops one step short, about 97% of the way.
			float x = Mathf.Lerp(start.x,Spiter2Target.position.x,(float)i/sec);
			float y = Mathf.Lerp(start.y,Spiter2Target.position.y,(float)i/sec);
			transform.position = new Vector3(x,y,transform.position.z);
			yield return null;
		}
		_animator.SetTrigger ("idle");
	}
	
	public void GoToHome(){
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController>().KillPlayer();
		}
	}
}
