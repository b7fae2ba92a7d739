/*
 * Moves the camera in x to keep the Target at its starting horizontal offset, but the camera's x
 * only ever grows, and y and z stay fixed.
 */
using UnityEngine;

public class CameraTrace : MonoBehaviour {

	public Transform Target;
	private Vector3 _position;
	private Vector3 _deltaPosition;
	private float _xPos;

	void Start () {
		_deltaPosition.x = Target.position.x - transform.position.x;
		_deltaPosition.y = 0;
		_deltaPosition.z = 0;
		_xPos = transform.position.x;
	}

	void Update () {
		// For example, a camera at 0 with the target at 3 moves to 7 when the target reaches 10,
		// and stays at 7 if the target falls back to 5.
		_xPos = Mathf.Max (_xPos, Target.position.x-_deltaPosition.x);
		_position.x = _xPos;
		_position.y = transform.position.y;
		_position.z = transform.position.z;
		transform.position = _position;
	}
}
