using UnityEngine;

/// <summary>
/// Empty component, used only as a marker on the object.
/// </summary>
public class HammerController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
