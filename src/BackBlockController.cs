/*
 * Drives a wall that chases the player along x once the player has started, and plays a randomly
 * picked music clip on loop. Start records the first horizontal gap between the two. Update scales
 * XVelecoty by how far the player has pulled ahead compared with that gap. Touching the player
 * stops the wall and kills the player, and entering an EndBlock trigger stops the wall.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BackBlockController : MonoBehaviour {

	public GameObject Panel;
	public float XVelecoty;
	public AudioClip[] MusicClips;

	private Rigidbody2D _rigidbody2D;
	private Vector2 _velocity;
	private float _deltaDistance;
	private AudioSource _musicAudioSource;
	private Transform _target;
	private PlayerController _playerController;

	// Use this for initialization
	void Start () {

		_target = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		_playerController = _target.GetComponent<PlayerController> ();
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		// This is the first horizontal gap, and Update divides by it, so the wall and the player
		// must not start at the same x.
		_deltaDistance = Mathf.Abs (_target.position.x - transform.position.x);
		
		_musicAudioSource = gameObject.AddComponent<AudioSource> ();
		// With int arguments Random.Range excludes the upper bound, so the index is always valid,
		// but an empty MusicClips array fails here.
		_musicAudioSource.clip = MusicClips [Random.Range (0, MusicClips.Length)];
		_musicAudioSource.loop = true;
		_musicAudioSource.Play ();

	}
	
	// Update is called once per frame
	void Update () {

		if(!_playerController.IsStart){
			return;
		}

		float _distance = Mathf.Abs (_target.position.x - transform.position.x);
		// The multiplier is max(1, 7 × gap / first gap). For example, with a first gap of 10 and a
		// current gap of 20 the wall moves at 14 times XVelecoty, and any gap under about 1.43
		// keeps the base speed.
		_velocity.x = XVelecoty * Mathf.Max (1.0f, _distance *7.0f / _deltaDistance);
		// Copying the physics vertical velocity keeps gravity acting on the wall.
		_velocity.y = _rigidbody2D.velocity.y;
		_rigidbody2D.velocity = _velocity;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "EndBlock") {
			XVelecoty = 0.0f;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Player") {
			XVelecoty = 0.0f;
			other.gameObject.GetComponent<PlayerController>().KillPlayer();
		}
	}

	/// <summary>
	/// Adds 1/60 alpha to the panel each frame for 60 frames, then reloads the current scene.
	/// </summary>
	private IEnumerator FadeOut(){

		int time = 60;
		Color deltaColor = new Color(0,0,0,1.0f/time);
		Image _image = Panel.GetComponent<Image> ();
		for (int i = 0; i < time; i++) {
			_image.color += deltaColor;
			yield return null;
		}

		Application.LoadLevel(Application.loadedLevelName);
	}
}
