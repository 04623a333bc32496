// Stand-in for the Unity engine, not Unity itself: small value types, attributes, assets as named placeholders,
// and the plain components (sound, animation, camera) that src/ calls. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Max(0, Math.Min(1, t));
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Plays nothing: prints "sound: NAME" while the main camera's AudioListener is enabled.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip)
		{
			Engine.Sound(clip);
		}

		public void Play()
		{
			Engine.Sound(clip);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Unity's Camera.main is the first enabled camera tagged MainCamera; this stub ignores
			// tags and returns the first enabled Camera on any active object, in the order
			// Engine.Active gives them.
			get { return Engine.Active().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	/// <summary>A clip as the host sets it up: a length, a loop flag and at most one event, the name of a
	/// method sent to the object's behaviours when the clip ends.</summary>
	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		public string eventName;

		public AnimationClip(string name, float length, bool loop, string eventName)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
			this.eventName = eventName;
		}
	}

	public class AnimationState
	{
		public bool enabled;
		public float time;
		public float speed = 1;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					// An unknown name gives a new state with a null clip, which is kept in states;
					// Unity's indexer gives null instead.
					state = new AnimationState { clip = clips.Find(c => c.name == name) };
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play(string name)
		{
			current = this[name];
			current.time = 0;
			current.enabled = true;
			return current.clip != null;
		}

		public bool Play()
		{
			if (current != null) return current.clip != null && Play(current.clip.name);
			return clip != null && Play(clip.name);
		}

		public void Stop()
		{
			if (current != null) current.enabled = false;
		}

		internal override void Enabled()
		{
			if (clip != null) Play(clip.name);
		}

		internal override void Disabled()
		{
			Stop();
		}

		internal override void Tick(float deltaTime)
		{
			AnimationState s = current;
			if (s == null || !s.enabled || s.clip == null) return;
			s.time += deltaTime * s.speed;
			if (s.time < s.clip.length) return;
			if (s.clip.loop) s.time -= s.clip.length;
			else s.enabled = false;
			if (s.clip.eventName != null) Engine.SendMessage(gameObject, s.clip.eventName);
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}
	}

	public class ParticleSystem : Component
	{
	}

	public class Renderer : Component
	{
		public int sortingLayerID;
		public int sortingOrder;
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public bool blocksRaycasts = true;
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			// Unlike Unity, neither the camera nor the rectangle's plane is used: the screen point
			// is copied with the rectangle's z added, and the result is always true.
			worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}
	}
}
