/*
 * Keeps the Animator off for a random 1 to 20 seconds after start, then turns it on.
 */
using UnityEngine;

public class QiController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Animator> ().enabled = false;
		Invoke ("StartAnimation", Random.Range (1.0f, 20f));
	}

	public void StartAnimation(){
		GetComponent<Animator> ().enabled = true;
	}
}
