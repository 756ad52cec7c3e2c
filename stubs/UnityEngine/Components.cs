// Stand-in for the Unity components and assets that the scripts use: audio, animation, renderers,
// meshes, cameras, colliders, lights, GUITexture and the UI Text and Image. Art and sound are
// blank: a clip lasts the length the host gives it (0 otherwise), and nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		bool playing;
		float playedAt;
		/// <summary>True from Play until Stop or until the clip's length has passed, in real time.</summary>
		public bool isPlaying => playing && clip != null && World.realtime < playedAt + clip.length;
		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			playing = true;
			playedAt = World.realtime;
		}
		public void Stop() { playing = false; }
	}

	public class AnimationState
	{
		public string name;
		public float length, time, speed = 1;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		string playing;

		/// <summary>The named state; a blank one of length 0 is made when the clip is missing.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name });
				return s;
			}
		}
		public void Play(string name) { playing = this[name].name; }
		public bool IsPlaying(string name) => playing == name;
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();

		internal override Component Copy()
		{
			var c = (Animation)base.Copy();
			c.states = states.Select(s => new AnimationState { name = s.name, length = s.length, time = s.time, speed = s.speed }).ToList();
			return c;
		}
	}

	public class Animator : Behaviour { }
	public class Light : Behaviour { }
	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get => _material ?? (_material = new Material()); set => _material = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public void CombineMeshes(CombineInstance[] combine)
		{
			vertices = combine.SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint)).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>Overlaps as an axis-aligned box at the object's position plus center; rotation is ignored.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Camera : Behaviour
	{
		public static Camera main => World.objects
			.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A pinhole camera with a 60 degree vertical field of view looking along its forward axis.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
			return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
		}
	}

	public class GUITexture : Behaviour { public Color color = new Color(0.5f, 0.5f, 0.5f, 1); }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour
	{
		float _fill = 1;
		public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
		public Color color = new Color(1, 1, 1, 1);
	}
}
