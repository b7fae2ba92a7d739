using UnityEngine;

/// <summary>
/// Parallax layer moving at half the target's x, so a target at x 10 puts it at 5.
/// </summary>
public class Layer1Trace : MonoBehaviour {

	public Transform Target;
	private Vector3 position;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		position.x = Target.position.x * 0.5f;
		position.y = transform.position.y;
		position.z = transform.position.z;
		transform.position = position;
	}
}
