// Stand-in for the engine's built-in components and assets: Renderer, Material, Shader, Texture2D,
// Animation (clips with a name and length; Play and Stop keep state), AudioSource (plays until its clip
// ends), AudioClip, AudioListener, Rigidbody (forces change velocity), colliders (OnTriggerEnter
// when bounds start to overlap), Camera (perspective or orthographic), Light, ParticleSystem,
// GUITexture, GUIText. They keep the values set on them and draw, play and simulate nothing more.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader carrying the name, where Unity's Shader.Find gives null for a
		/// name it does not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	/// <summary>A blank placeholder picture whose pixels can be set.</summary>
	public class Texture2D : Texture
	{
		readonly Color[,] pixels;

		public Texture2D(int width, int height) { pixels = new Color[width, height]; }

		public void SetPixel(int x, int y, Color c) { pixels[x, y] = c; }
		/// <summary>
		/// Does nothing here; in Unity it uploads the pixels set by SetPixel to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; }

		/// <summary>Sets the main colour ("_Color"); the placeholder has no other.</summary>
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }

		/// <summary>Sets the main texture ("_MainTex"); the placeholder has no other.</summary>
		public void SetTexture(string property, Texture value) { if (property == "_MainTex") mainTexture = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material instance;

		/// <summary>The renderer's material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instance == null) instance = new Material(Shader.Find("Diffuse"));
				return instance;
			}
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	/// <summary>Plays clips in time: a clip that does not loop stops at its end.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationClip c = GetClip(name);
				if (c == null) return null;
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
				return s;
			}
		}

		public void AddClip(AnimationClip c, string name) { c.name = name; clips.Add(c); if (clip == null) clip = c; }

		public AnimationClip GetClip(string name)
		{
			return clips.FirstOrDefault(c => c.name == name) ?? (clip != null && clip.name == name ? clip : null);
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states.Values) if (other != s) other.enabled = false;
			s.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }

		internal static void StepAll()
		{
			foreach (Animation a in Object.FindObjectsOfType(typeof(Animation)).Cast<Animation>())
				foreach (AnimationState s in a.states.Values.Where(s => s.enabled))
				{
					s.time += Time.deltaTime * s.speed;
					bool once = s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever;
					if (once && (s.time > s.length || s.time < 0)) { s.enabled = false; s.time = 0; }
				}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float playedAt;
		bool playing;

		/// <summary>From Play until Stop, or until the clip's length of game time has passed: a source that does not loop stops at the clip's end.</summary>
		public bool isPlaying { get { return playing && clip != null && Time.time - playedAt < clip.length; } }

		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour { }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool useGravity = true;

		void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) velocity += force / mass * Time.deltaTime;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.deltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

		/// <summary>
		/// The position is ignored and only the velocity changes, where Unity also adds a turn when
		/// the point is off the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box is scaled but not rotated with the transform, while Unity's bounds enclose the
		/// rotated collider.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }
	}

	public class BoxCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>Moves the rigidbodies by their velocity and raises OnTriggerEnter on both objects when two
	/// colliders' bounds start to overlap.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>())
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				body.transform.position += body.velocity * dt;
				body.transform.rotation = Quaternion.Euler(body.angularVelocity * Mathf.Rad2Deg * dt) * body.transform.rotation;
			}
			Collider[] colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray();
			Bounds[] bounds = colliders.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any overlap with a trigger counts here; Unity also needs a Rigidbody on one
					// of the two objects, and it sends OnTriggerStay and OnTriggerExit as well,
					// which this stub never sends.
					if (!a.isTrigger && !b.isTrigger || !bounds[i].Intersects(bounds[j])) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;

		static readonly List<Camera> cameras = new List<Camera>();

		public Camera() { cameras.Add(this); }

		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c.destroyed);
				return cameras.FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float halfHeight { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f); } }

		/// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic) return new Vector3(0.5f + local.x / (orthographicSize * aspect * 2f), 0.5f + local.y / (orthographicSize * 2f), local.z);
			if (local.z == 0f) return new Vector3(0.5f, 0.5f, 0f);
			return new Vector3(0.5f + local.x / (local.z * halfHeight * aspect * 2f), 0.5f + local.y / (local.z * halfHeight * 2f), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : v.z * halfHeight;
			var local = new Vector3((v.x - 0.5f) * h * aspect * 2f, (v.y - 0.5f) * h * 2f, v.z);
			return transform.position + transform.rotation * local;
		}

	}

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		int particleCount;

		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		/// <summary>
		/// Emitted particles never expire here, so this stays true until Clear, whereas Unity's
		/// particles die at the end of their lifetime.
		/// </summary>
		public bool IsAlive() { return particleCount > 0; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	/// <summary>
	/// The members are numbered from zero in order, unlike Unity, where most keys carry their
	/// character codes (Space is 32), so casts between ints and keys differ.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, LeftShift, RightShift, LeftControl, RightControl,
		Mouse0, Mouse1, Mouse2
	}
}
