using UnityEngine;

/// <summary>
/// Level-select button that passes its LevelType, as an integer, to LevelUIController.GoToLevel
/// when clicked.
/// </summary>
public class LevelButtonController : MonoBehaviour {

	public LevelUIController LevelUIController;
	public LevelType LevelType;

	
	public void OnButtonClicked(){
		LevelUIController.GoToLevel ((int)LevelType);
	}
}
