// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with the messages, Invoke timers and coroutines that the scripts
// rely on. The running of frames lives in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject or a Component can be copied in this stub; any other Object fails
			// here with a NullReferenceException, while Unity's Instantiate also clones other
			// objects such as materials.
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = World.Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			World.Remap(map);
			World.Activated(copy);
			return (T)map[original];
		}

		public static void Destroy(Object o) { World.Destroy(o); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool inScene;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool scene)
		{
			this.name = name;
			inScene = scene;
			Add(new RectTransform());
			if (scene) World.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			if (!value) World.Deactivating(this);
			selfActive = value;
			if (value && !was && activeInHierarchy) World.Activated(this);
		}

		internal Component Add(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Add(new T());
			if (c is MonoBehaviour b) World.Added(b);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			return World.objects.FirstOrDefault(o => o.activeInHierarchy && o.Matches(parts));
		}

		bool Matches(string[] parts)
		{
			Transform t = transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return true;
		}

		public static GameObject FindWithTag(string tag) => World.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);

		internal virtual Component Copy()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (this is MonoBehaviour b && b.awoken && go.activeInHierarchy) World.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { public float progress; }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float time) { World.invokes.Add(new World.Timer(this, method, World.time + time, -1)); }
		public void InvokeRepeating(string method, float time, float repeat) { World.invokes.Add(new World.Timer(this, method, World.time + time, repeat)); }
		public void CancelInvoke(string method) { World.invokes.RemoveAll(t => t.owner == this && t.method == method); }

		public Coroutine StartCoroutine(IEnumerator routine) { World.StartRoutine(this, routine); return new Coroutine(); }
		public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)World.Method(GetType(), method).Invoke(this, null));
		public void StopAllCoroutines() { World.routines.RemoveAll(r => r.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 _localPosition, _localEuler;

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Vector3 localEulerAngles
		{
			get => _localEuler;
			set => _localEuler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
		}
		public Quaternion localRotation { get => Quaternion.Euler(_localEuler); set => localEulerAngles = value.eulerAngles; }

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles
		{
			get => _parent == null ? _localEuler : rotation.eulerAngles;
			set { if (_parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}
		public Vector3 position
		{
			get => _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition;
			set => _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				if (value != null && value.gameObject.inScene != gameObject.inScene) World.Move(gameObject, value.gameObject.inScene);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform parent)
		{
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude < 1e-5f) return;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		/// <summary>
		/// The stub's Transform has no scale, so this matrix is built from world position and
		/// rotation alone; Unity's localToWorldMatrix also applies the lossy scale.
		/// </summary>
		public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation);
	}

	/// <summary>Every object here carries a RectTransform, so UI scripts find one on any object.</summary>
	public class RectTransform : Transform
	{
		/// <summary>
		/// Here anchoredPosition is just the x and y of localPosition, with z kept. Unity measures
		/// it from the anchor reference point, so it matches localPosition only when anchors and
		/// pivot line up.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}
}
