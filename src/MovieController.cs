/*
 * Steps through a chain of cutscene objects. PlayNextMovie hides this one, shows NextMovie and
 * plays its animation. GoToLevelSelectScene loads scene "1". PlayCrySound plays the cry clip once.
 */
using UnityEngine;

public class MovieController : MonoBehaviour {

	public GameObject NextMovie;
	public AudioClip AudioClipCry;

	private AudioSource _audioSource;

	// Use this for initialization
	void Start () {

		_audioSource = gameObject.AddComponent<AudioSource> ();
	}
	
	public void PlayNextMovie () {
		gameObject.SetActive (false);
		NextMovie.SetActive (true);
		// This needs an Animator state whose name matches the NextMovie object's name.
		NextMovie.GetComponent<Animator>().Play (NextMovie.name);
	}

	public void GoToLevelSelectScene(){
		gameObject.SetActive (false);
		Application.LoadLevel ("1");
	}

	public void PlayCrySound(){
		_audioSource.clip = AudioClipCry;
		_audioSource.loop = false;
		_audioSource.Play ();
	}
}
