/*
 * Button handlers: one quits the application, and the other pauses by setting the time scale to
 * zero.
 */
using UnityEngine;

public class MainUI : MonoBehaviour {

	public void OnButtonExit(){
		Application.Quit ();
	}

	public void OnButtonPause(){
		Time.timeScale = 0.0f;
	}
}
