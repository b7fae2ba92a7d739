/*
 * Lazily created singleton that stores level lock flags in PlayerPrefs under "level.id." plus the
 * number. A value of 0 means unlocked, and a missing key counts as locked.
 */
using UnityEngine;

public class PlayerDataManager  {

	private static PlayerDataManager _instance;

	private PlayerDataManager(){
		// Level 1 is unlocked every time the instance is created.
		PlayerPrefs.SetInt ("level.id."+"1",0);
	}

	private static int _maxLevel = 10;

	public static PlayerDataManager GetInstance(){
		if (_instance != null) {
			return _instance;
		}
		_instance = new PlayerDataManager ();
		return _instance;
	}

	public bool IsLevelLocked(int id){
		int _locked = PlayerPrefs.GetInt ("level.id." + id, 1);
		if (_locked > 0) {
			return true;
		}
		return false;
	}

	public void SetLevelUnLocked(int id){
		// Ids above 10 are ignored, and there is no lower bound.
		if (id > _maxLevel) {
			return;
		}
		PlayerPrefs.SetInt ("level.id." + id, 0);
	}
}
