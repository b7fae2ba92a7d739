/*
 * Level-select screen. On start it hides the buttons of locked levels, makes every button image
 * and the background transparent, and then fades them in over 60 frames. GoToLevel fades them out
 * the same way and then loads the scene named "level" followed by the index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelUIController : MonoBehaviour {

	public Button[] Buttons;
	public Image Image;

	void Start () {
		PlayerDataManager _data = PlayerDataManager.GetInstance ();
		Color color = new Color (1, 1, 1, 0);
		foreach (Button _button in Buttons) {
			LevelButtonController _levelButtonController = _button.GetComponent<LevelButtonController>();
			// The lock state comes from PlayerDataManager, keyed by the enum's integer value.
			if( _data.IsLevelLocked((int)_levelButtonController.LevelType)){
				_button.gameObject.SetActive(false);
			}
			// Hidden buttons still have their color changed, because both fades loop over the
			// whole array.
			_button.GetComponent<Image>().color = color;
		}

		Image.color = color;
		StartCoroutine ("FadeInCoroutine");
	}

	private IEnumerator FadeInCoroutine(){
		int time = 60;
		for (int i = 0; i < time; i++) {
			// Each frame adds 1/60 alpha, so full opacity is reached after 60 frames.
			Color deltaColor = new Color(1,1,1,1.0f/time);
			foreach(Button button in Buttons){
				button.GetComponent<Image>().color += deltaColor;
			}
			Image.color += deltaColor;
			yield return null;
		}

	}

	public void GoToLevel(int level){
		StartCoroutine ("FadeOutCoroutine", level);
	}

	public void OnButtonExit(){
		Application.Quit ();
	}

	private IEnumerator FadeOutCoroutine(int idx){
		int time = 60;
		for (int i = 0; i < time; i++) {
			Color deltaColor = new Color(1,1,1,1.0f/time);
			foreach(Button button in Buttons){
				button.GetComponent<Image>().color -= deltaColor;
			}
			Image.color -= deltaColor;
			yield return null;
		}
		
		// For example, idx 3 loads the scene "level3".
		string level = "level" + idx;
		Application.LoadLevel (level);
	}

	public void OnDebugButtonClicked(){
		// Clears every saved pref, including the level unlock flags.
		PlayerPrefs.DeleteAll ();
	}
}
