using UnityEngine;

/// <summary>
/// Background layer that follows the target's x exactly, keeping its own y and z.
/// </summary>
public class Layer0Trace : MonoBehaviour {

	public Transform Target;
	private Vector3 position;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		position.x = Target.position.x;
		position.y = transform.position.y;
		position.z = transform.position.z;
		transform.position = position;
	}
}
