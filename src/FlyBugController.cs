/*
 * Flying enemy that, after StartMove, takes on a random horizontal speed after a random delay. It
 * kills the player on contact, and touching the BackBlock destroys its parent object.
 */
using UnityEngine;

public class FlyBugController : MonoBehaviour {

	public float Velocity;
	public float MaxFlyTime;
	public float MinFlyTime;
	private Rigidbody2D _rigidbody2D;

	void Start () {

		_rigidbody2D = GetComponent<Rigidbody2D> ();
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
			coll.gameObject.GetComponent<PlayerController> ().KillPlayer ();
		}else if(coll.gameObject.tag == "BackBlock"){
			Destroy(transform.parent.gameObject);
		}
	}

	public void StartMove(){
		// The delay lies between MinFlyTime and twice MaxFlyTime.
		Invoke ("Moving", Random.Range(MinFlyTime, MaxFlyTime*2));
	}

	void Moving(){
		// The speed is between 80% and 100% of Velocity, and the current vertical velocity is
		// kept.
		_rigidbody2D.velocity = new Vector2(Random.Range(Velocity*0.8f,Velocity),_rigidbody2D.velocity.y);
	}
}
