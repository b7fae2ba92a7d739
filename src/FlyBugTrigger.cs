using UnityEngine;

/// <summary>
/// Starts all its bugs once when the target comes within Distance, then disables itself.
/// </summary>
public class FlyBugTrigger : MonoBehaviour {

	public float Distance;
	public GameObject Target;
	public GameObject[] FlyBugs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float _distance = Mathf.Abs (Target.transform.position.x - transform.position.x);
		if (_distance < Distance) {
			foreach (GameObject _flyBug in FlyBugs) {
				_flyBug.GetComponent<FlyBugController>().StartMove();
			}
			enabled = false;
		}
	}
}
