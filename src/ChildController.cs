/*
 * Makes a character hop upward by a fixed random force at random 5 to 12 second intervals. It
 * plays its AudioSource once after 8 to 20 seconds and keeps its Animator off for a random 1 to 30
 * seconds.
 */
using UnityEngine;

public class ChildController : MonoBehaviour {

	private Vector2 _force;
	private float _minYForce;
	private float _maxYForce;
	private float _minJumpTime;
	private float _maxJumpTime;
	private float _minCallTime;
	private float _maxCallTime;
	private Rigidbody2D _rigidbody2D;
	private AudioSource _audioSource;

	// Use this for initialization
	void Start () {

		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_audioSource = GetComponent<AudioSource> ();
		_maxYForce = 150;
		_minYForce = 80;
		_minJumpTime = 5;
		_maxJumpTime = 12;
		// The force is drawn once, so every jump of this object uses the same strength between 80
		// and 150.
		_force = new Vector2 (0, Random.Range (_minYForce, _maxYForce));
		_minCallTime = 8;
		_maxCallTime = 20;
		Invoke ("Jump", Random.Range (_minJumpTime, _maxJumpTime));
		Invoke ("CallMaMa", Random.Range (_minCallTime, _maxCallTime));

		GetComponent<Animator> ().enabled = false;
		Invoke ("ResetAnimator", Random.Range (1.0f, 30f));
	}
	
	void Jump () {
		
		_rigidbody2D.AddForce (_force);
		// Jump schedules itself again, so the hopping continues for as long as the object lives.
		Invoke ("Jump", Random.Range (_minJumpTime, _maxJumpTime));
	}

	void CallMaMa(){
		_audioSource.Play ();
	}

	void ResetAnimator(){
		GetComponent<Animator> ().enabled = true;
	}
}
