// Plain stand-in for Unity 4's sound, animation, particle, rendering and camera components (not the engine):
// nothing is heard or drawn; each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public float volume = 1f;
		public bool mute;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	// Plays when it is woken in the scene (Instantiate or scene load) unless playOnAwake is off.
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public bool loop = true;
		public float gravityModifier;
		public Color startColor = Color.white;
		public float duration = 1f;
		private float playedAt;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; playedAt = Time.time; }
		public bool IsAlive()
		{
			if (isPlaying && !loop && Time.time - playedAt >= duration) isPlaying = false;
			return isPlaying;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset;
		public Transform lightProbeAnchor;
		public bool useLightProbes;
		internal bool visible;   // inside the main camera's view at the last frame's render
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		// A plain linear map: the screen spans the view at depth z (orthographicSize high when orthographic).
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeight(position.z);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth, (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
			return transform.TransformPoint(local);
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

		// In view: in front of the camera and inside the screen's rectangle at the point's depth (field of view and screen ratio).
		internal bool Sees(Vector3 point)
		{
			Vector3 local = transform.InverseTransformPoint(point);
			float halfHeight = HalfHeight(local.z);
			return local.z > 0f && Math.Abs(local.y) <= halfHeight && Math.Abs(local.x) <= halfHeight * Screen.width / Screen.height;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float length = 1f;
		public float time;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip = "";
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool isPlaying { get { return playing != null; } }
		public void Play() { Play(clip); }
		public void Play(string animation) { this[animation].time = 0f; playing = animation; }
		public void CrossFade(string animation, float fadeLength) { AnimationState state = this[animation]; playing = state.name; }
		public void Stop() { playing = null; }
	}
}
