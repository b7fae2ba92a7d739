/*
 * Ending screen. On start it fades Image in over 120 frames and plays the AudioSource clip. Once
 * the clip's length has passed, Finished stops the audio, fades Image out over 120 frames, fades
 * Image2 in over 120 frames and then quits the application.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class FinishUI : MonoBehaviour {

	public Image Image;
	public Image Image2;

	private AudioSource _audioSource;

	void Start () {

		StartCoroutine ("FadeInCoroutine");

		_audioSource = GetComponent<AudioSource> ();
		// The clip length in seconds is the delay before Finished runs.
		float _length = _audioSource.clip.length;
		_audioSource.Play ();
		Invoke ("Finished", _length);
	}

	private IEnumerator FadeInCoroutine(){

		int _time = 120;
		Image.color = new Color(1,1,1,0);
		Color _deltaColor = new Color(0,0,0,1.0f/_time);
		for (int i = 0; i < _time; i++) {
			Image.color += _deltaColor;
			yield return null;
		}
	}

	public void Finished(){
		_audioSource.Stop ();
		StartCoroutine ("FadeOutCoroutine");
	}

	private IEnumerator FadeOutCoroutine(){

		int _time = 120;
		// Sets full opacity first, so the fade-out always starts from alpha 1.
		Image.color = new Color(1,1,1,1);
		Color _deltaColor = new Color(0,0,0,1.0f/_time);
		for (int i = 0; i < _time; i++) {
			Image.color -= _deltaColor;
			yield return null;
		}

		// Image2 starts transparent and reuses the same 1/120 alpha step.
		Image2.color = new Color (1, 1, 1, 0);
		for (int i = 0; i < _time; i++) {
			Image2.color += _deltaColor;
			yield return null;
		}

		Application.Quit ();
	}
}
