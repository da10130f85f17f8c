// Stand-in of Unity 4's render, sound and animation components for the game's scripts: no rendering
// and no sound, only the state that the scripts set and read (materials, colours, text, clips,
// animator parameters, which animation plays).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; }
		/// <summary>
		/// Only "_Color" is stored, into color, and other property names are dropped; Unity keeps a
		/// colour under any property name.
		/// </summary>
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = { new Material("Default-Diffuse") };
		bool instanced;

		// The renderer's own copy, made the first time it is read, as in Unity.
		public Material material
		{
			get { return materials[0]; }
			set { shared = new[] { value }; instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced) { shared = Array.ConvertAll(shared, m => new Material(m)); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			shared = (Material[])r.shared.Clone();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		internal override void CopyFrom(Component source, Func<object, object> map) { text = ((TextMesh)source).text; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only raises isPlaying, which stays true until Stop, and no sound is made. In Unity,
		/// isPlaying turns false when a clip that does not loop finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			clip = ((AudioSource)source).clip;
			loop = ((AudioSource)source).loop;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public struct AnimatorStateInfo
	{
		internal string tag;
		public bool IsTag(string tag) { return this.tag == tag; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		readonly Dictionary<int, string> stateTags = new Dictionary<int, string>();
		public float speed = 1;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
		public float GetLayerWeight(int layer) { float v; return weights.TryGetValue(layer, out v) ? v : 0; }

		// Host side: the tag of the state that a layer plays, which the animator controller would give.
		public void SetStateTag(int layer, string tag) { stateTags[layer] = tag; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			string tag;
			stateTags.TryGetValue(layer, out tag);
			return new AnimatorStateInfo { tag = tag };
		}
		/// <summary>
		/// This always returns a state with no tag, whereas Unity describes the state that a layer
		/// is moving to during a transition.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length { get; internal set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play(string name) { if (!states.ContainsKey(name)) return false; playing = name; return true; }
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Starts the clip only when nothing is playing and otherwise drops it; Unity queues it to
		/// play after the current clip.
		/// </summary>
		public void PlayQueued(string name) { if (playing == null) Play(name); }
		public void Stop() { playing = null; }

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			foreach (KeyValuePair<string, AnimationState> s in ((Animation)source).states)
				states[s.Key] = new AnimationState { length = s.Value.length, speed = s.Value.speed };
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }

		// Linear between keys, held flat outside them.
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live())
					if (go.tag == "MainCamera") {
						Camera c = go.GetComponent<Camera>();
						if (c && c.enabled) return c;
					}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * TanHalf * Aspect, y = (position.y / Screen.height * 2 - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			fieldOfView = ((Camera)source).fieldOfView;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 600 screen that can be set here; in Unity these values are read-only and
		/// follow the window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}
}
