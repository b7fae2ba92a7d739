// Stand-in for the Unity engine, which is not rebuilt: objects, components and the behaviours' own calls.
// There is no physics engine and no renderer: a rigidbody only moves by its velocity and gravity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;

		/// <summary>
		/// The object leaves at once here, while Unity destroys it only at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			obj.Remove ();
		}

		internal virtual void Remove () {
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> Components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			Components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return Components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}

		/// <summary>
		/// A message that no behaviour handles is dropped silently here. Unity's default
		/// SendMessage reports an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in Components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Call (behaviour, methodName, value);
			}
		}

		internal override void Remove () {
			Engine.Objects.Remove (this);
			foreach (GameObject child in Engine.Objects.Where (o => o.transform.parent == transform).ToList ()) {
				child.Remove ();
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal override void Remove () {
			gameObject.Components.Remove (this);
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool Started;

		public void StartCoroutine (string methodName, object value = null) {
			IEnumerator body = (IEnumerator) Engine.Call (this, methodName, value);
			if (body.MoveNext ()) {
				Engine.Routines.Add (new Engine.Routine (this, methodName, body, 0));
			}
		}

		public void StopCoroutine (string methodName) {
			Engine.Routines.RemoveAll (r => r.Owner == this && r.Name == methodName);
		}

		public void Invoke (string methodName, float time) {
			Engine.Invokes.Add (new Engine.Routine (this, methodName, null, Time.time + time));
		}
	}

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float gravityScale = 1;
		public float angularVelocity;

		public void AddForce (Vector2 force) {
			velocity.x += force.x * Engine.FrameTime;
			velocity.y += force.y * Engine.FrameTime;
		}

		public void AddTorque (float torque) {
			angularVelocity += torque * Engine.FrameTime;
		}

		internal void Move (float dt) {
			velocity.y -= 9.81f * gravityScale * dt;
			Vector3 position = transform.position;
			transform.position = new Vector3 (position.x + velocity.x * dt, position.y + velocity.y * dt, position.z);
			transform.rotation = Quaternion.Euler (0, 0, transform.rotation.eulerAngles.z + angularVelocity * dt);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class PolygonCollider2D : Collider2D {
	}

	public class Collision2D {

		public GameObject gameObject;
		public Vector2 relativeVelocity;

		public Collision2D (GameObject other, Vector2 relativeVelocity = default) {
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public class HingeJoint2D : Behaviour {

		public float jointSpeed;
	}

	public class Animator : Behaviour {

		public readonly List<string> Triggers = new List<string> ();
		public string State;

		public void SetTrigger (string name) {
			Triggers.Add (name);
		}

		public void Play (string stateName) {
			State = stateName;
		}
	}

	public class AudioClip : Object {

		public float length;

		public AudioClip (string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop is called, while in Unity it falls back once a clip
		/// ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
			Engine.Played.Add (clip?.name);
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}
