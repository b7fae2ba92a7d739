/*
 * Watches this object's hinge joint and kills the player on the first frame the joint speed reads
 * exactly zero. The flag stops repeat calls.
 */
using UnityEngine;

public class WheelController : MonoBehaviour {

	private HingeJoint2D _hingeJoint2D;
	private GameObject _player;
	
	private bool _isPlayerKilled;

	void Start () {
		_player = GameObject.FindGameObjectWithTag ("Player");
		_hingeJoint2D = GetComponent<HingeJoint2D> ();
		_isPlayerKilled = false;
	}

	void Update () {
		// An exact float comparison, so only a joint that has fully stopped counts.
		if (!_isPlayerKilled && _hingeJoint2D.jointSpeed==0) {
			_player.GetComponent<PlayerController>().KillPlayer();
			_isPlayerKilled = true;
			Debug.Log ("kill plaer");
		}
	}
}
