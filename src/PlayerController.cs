/*
 * Controls the player. Each left click starts the run, pushes the body, corrects tilt with torque
 * and plays the fly sound, while clicks in the bottom corners quit or toggle pause. A collision
 * plays the sound that matches the other object's tag. KillPlayer starts the explosion animation
 * and a fade that reloads the scene. Entering AimArea fades out, unlocks the next level through
 * PlayerDataManager and loads it. BackBlockController reads IsStart to hold the chasing wall until
 * the first click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class PlayerController : MonoBehaviour {

	public GameObject Panel;
	/// <summary>
	/// Start sets this to false and the first click sets it to true, so any inspector value is
	/// replaced.
	/// </summary>
	public bool IsStart;
	public AudioClip AudioClipExplose;
	public AudioClip AudioClipFly;
	public AudioClip AudioClipStone;
	public AudioClip AudioClipGround;
	public AudioClip AudioClipWheel;
	public AudioClip AudioClipTree;
	public AudioClip AudioClipElectric;
	public AudioClip AudioClipBomb;
	public AudioClip AudioClipSand;


	/// <summary>
	/// This is the base push per click, and StonesDisapearTrigger adds to its x at runtime.
	/// </summary>
	public Vector2 Force;
	private Rigidbody2D _rigidbody2D;
	private PolygonCollider2D _polygonCollider2D;
	private Animator _animator;
	private bool _isKilled;
	/// <summary>
	/// Lets KillPlayer start the explosion and the reset fade only once.
	/// </summary>
	private bool _hasTriggerKilled;
	private Vector2 _force;
	private AudioSource _audioSourceExplose;
	private AudioSource _audioSourceFly;
	private AudioSource _audioSourceStone;
	private AudioSource _audioSourceGround;
	private AudioSource _audioSourceWheel;
	private AudioSource _audioSourceTree;
	private AudioSource _audioSourceElectric;
	private AudioSource _audioSourceBomb;
	private AudioSource _audioSourceSand;
	/// <summary>
	/// Maps the current scene name to the next level's index. A scene missing from this map makes
	/// FadeOut throw.
	/// </summary>
	private Dictionary<string,int> _nextLevels = new Dictionary<string,int>();
	
	/// <summary>
	/// Sets the size of the corner zones: with 0.85, a corner is the bottom 15% of the height and
	/// the outer 15% of the width.
	/// </summary>
	private float _xyRatio = 0.85f;

	// Use this for initialization
	void Start () {

		IsStart = false;
		_polygonCollider2D = GetComponent<PolygonCollider2D> ();
		_rigidbody2D = GetComponent<Rigidbody2D> ();
		_animator = GetComponent<Animator> ();
		_isKilled = false;
		_hasTriggerKilled = false;


		// Each clip gets its own AudioSource, so different sounds can overlap.
		_audioSourceExplose = gameObject.AddComponent<AudioSource> ();
		_audioSourceExplose.clip = AudioClipExplose;
		_audioSourceExplose.loop = false;

		_audioSourceFly = gameObject.AddComponent<AudioSource> ();
		_audioSourceFly.clip = AudioClipFly;
		_audioSourceFly.loop = false;

		_audioSourceStone = gameObject.AddComponent<AudioSource> ();
		_audioSourceStone.clip = AudioClipStone;
		_audioSourceStone.loop = false;

		_audioSourceGround = gameObject.AddComponent<AudioSource> ();
		_audioSourceGround.clip = AudioClipGround;
		_audioSourceGround.loop = false;

		_audioSourceWheel = gameObject.AddComponent<AudioSource> ();
		_audioSourceWheel.clip = AudioClipWheel;
		_audioSourceWheel.loop = false;

		_audioSourceTree = gameObject.AddComponent<AudioSource> ();
		_audioSourceTree.clip = AudioClipTree;
		_audioSourceTree.loop = false;
		
		_audioSourceElectric = gameObject.AddComponent<AudioSource> ();
		_audioSourceElectric.clip = AudioClipElectric;
		_audioSourceElectric.loop = false;
		
		_audioSourceBomb = gameObject.AddComponent<AudioSource> ();
		_audioSourceBomb.clip = AudioClipBomb;
		_audioSourceBomb.loop = false;
		
		_audioSourceSand = gameObject.AddComponent<AudioSource> ();
		_audioSourceSand.clip = AudioClipSand;
		_audioSourceSand.loop = false;
	
		_nextLevels ["level1"] = 2;
		_nextLevels ["level2"] = 3;
		_nextLevels ["level3"] = 4;
		_nextLevels ["level4"] = 5;
		_nextLevels ["level5"] = 6;
		_nextLevels ["level6"] = 7;
		_nextLevels ["level7"] = 8;
		_nextLevels ["level8"] = 9;
		_nextLevels ["level9"] = 10;
		_nextLevels ["level10"] = 11;

		_rigidbody2D.gravityScale = 0.75f;
	}
	
	// Update is called once per frame
	void Update () {
		// Every click counts here, so a corner click also starts the run and, unless the player is
		// dead, pushes the body.
		if (Input.GetMouseButtonDown (0)) {
			IsStart = true;

			// For example, on a 1000×600 screen a click with y below 90 and x above 850 quits.
			if(Input.mousePosition.y < Screen.height * (1-_xyRatio)){
				if(Input.mousePosition.x > Screen.width * _xyRatio){
					Application.Quit();
				}
			}

			if(Input.mousePosition.y < Screen.height * (1-_xyRatio)){
				if(Input.mousePosition.x < Screen.width * (1-_xyRatio)){
					// Casting to int makes any time scale below 1 read as paused.
					if((int)Time.timeScale == 0){
						Time.timeScale = 1.0f;
					}else{
						Time.timeScale = 0.0f;
					}					
				}
			}

			// After IsKilled, clicks still handle quit and pause but no longer touch the destroyed
			// Rigidbody2D.
			if (_isKilled) {
				return;
			}
			// The push is 1.2 times Force.x and 0.9 times Force.y.
			_force.x = Force.x * 1.2f;
			_force.y = Force.y * 0.9f;
			_rigidbody2D.AddForce (_force);
			// Euler z runs from 0 to 360, and within 25 degrees of upright no torque is applied.
			// At 135 the torque is -0.6 × 1.5 = -0.9, at 30 it is -0.6, and at 270 it is 0.6 × 3 =
			// 1.8.
			float angle = transform.rotation.eulerAngles.z;
			if (angle > 25  && angle < 180) {
				_rigidbody2D.AddTorque (-0.6f * Mathf.Max(1,angle/90));
			}else if (angle > 180 && angle < 335)
			{
				_rigidbody2D.AddTorque(0.6f * Mathf.Max(1,angle/90));
			}
			_animator.SetTrigger( "fly");
			_audioSourceFly.Play();
		}
	}

	public void PlayExploseSound(){
		_audioSourceExplose.Play ();
	}

	void OnTriggerEnter2D(Collider2D other){

		if (other.tag == "AimArea") {
			StartCoroutine("FadeOut");

		}
	}

	void OnCollisionEnter2D(Collision2D coll){

		if (coll.gameObject.tag == "Tree") {
			_audioSourceTree.Play();
		}else if (coll.gameObject.tag == "Wheel") {
			_audioSourceWheel.Play();			
		}else if (coll.gameObject.tag == "Electric") {
			_audioSourceElectric.Play();
		}else if (coll.gameObject.tag == "Stone") {
			_audioSourceStone.Play();
		}else if (coll.gameObject.tag == "Ground") {
			_audioSourceGround.Play();
		}else if (coll.gameObject.tag == "FlyBug") {
			// A FlyBug hit plays the ground sound.
			_audioSourceGround.Play();
		}else if (coll.gameObject.tag == "Sand") {
			_audioSourceSand.Play();
		}else if (coll.gameObject.tag == "Bomb"){
			_audioSourceBomb.Play();
		}
	}

	/// <summary>
	/// Destroys physics parts so the body stops moving or colliding; called from the death
	/// animation.
	/// </summary>
	public void IsKilled(){
		_isKilled = true;
		Destroy (_rigidbody2D);
		Destroy (_polygonCollider2D);
		_rigidbody2D = null;
		_polygonCollider2D = null;
	}

	/// <summary>
	/// Several hazards may call this. Only the first call starts the animation, and the stop before
	/// the start keeps just one ResetLevel running.
	/// </summary>
	public void KillPlayer(){
		if (!_hasTriggerKilled) {
			GetComponent<Animator> ().SetTrigger ("explose");
			StopCoroutine ("ResetLevel");
			StartCoroutine ("ResetLevel");
		}
		_hasTriggerKilled = true;
	}

	private IEnumerator FadeOut(){

		int time = 60;
		Color deltaColor = new Color(0,0,0,1.0f/time);
		Image _image = Panel.GetComponent<Image> ();
		_image.color = new Color (0, 0, 0, 0);
		for (int i = 0; i < time; i++) {
			_image.color += deltaColor;
			yield return null;
		}

		// Unlocks the next index before loading it. SetLevelUnLocked ignores 11, so leaving
		// level10 saves nothing but still loads "level11".
		PlayerDataManager.GetInstance ().SetLevelUnLocked (_nextLevels [Application.loadedLevelName]);

		string level = "level" + _nextLevels [Application.loadedLevelName];
		Application.LoadLevel (level);

	}

	/// <summary>
	/// Unlike FadeOut, this fade starts from the panel's current color instead of setting it
	/// transparent first.
	/// </summary>
	private IEnumerator ResetLevel(){
		int time = 60;
		Color deltaColor = new Color(0,0,0,1.0f/time);
		Image _image = Panel.GetComponent<Image> ();
		for (int i = 0; i < time; i++) {
			_image.color += deltaColor;
			yield return null;
		}
		
		Application.LoadLevel (Application.loadedLevelName);
	}
}
