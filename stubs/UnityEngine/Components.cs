// Stand-in for the Unity engine: cameras, audio, animation, terrain, rendering and effects keep what is set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float[] layerCullDistances = new float[32];
		public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
		public static Camera[] allCameras => EngineLoop.objects.Select(o => o.GetComponent<Camera>()).Where(c => c && c.isActiveAndEnabled).ToArray();

		/// <summary>A pinhole camera: the ray from the camera through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			return new Ray(transform.position, transform.rotation * new Vector3(nx * h * Screen.width / Screen.height, ny * h, 1));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public List<AudioClip> playedOneShots { get; } = new List<AudioClip>();
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public enum WrapMode { Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0 }
	public enum PlayMode { StopAll = 4 }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing { get; private set; }
		public string queued { get; private set; }
		public void Play(string clip) { playing = clip; queued = null; }
		public void PlayQueued(string clip, QueueMode queue, PlayMode mode) => queued = clip;
	}

	/// <summary>Keeps its parameters by name; a hash from StringToHash stands for its name.</summary>
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		public Dictionary<string, object> parameters { get; } = new Dictionary<string, object>();

		/// <summary>
		/// This stub's hash is a base-31 sum of the characters and need not match Unity's values.
		/// It records each name, so the overloads that take an id store the parameter under its
		/// name.
		/// </summary>
		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char c in name) hash = hash * 31 + c;
			names[hash] = name;
			return hash;
		}

		static string Name(int hash) => names.TryGetValue(hash, out string n) ? n : hash.ToString();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetBool(int id, bool value) => SetBool(Name(id), value);
		public void SetInteger(int id, int value) => parameters[Name(id)] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain => EngineLoop.objects.Select(o => o.GetComponent<Terrain>()).FirstOrDefault(t => t && t.isActiveAndEnabled);
		public float treeDistance, detailObjectDistance, basemapDistance;
		public float heightmapPixelError = 5;
	}

	public class Material : Object { }
	public class Sprite : Object { }

	/// <summary>The loaded scene's lighting; each load brings the scene's own: fog on, no skybox, no ambient light.</summary>
	public static class RenderSettings
	{
		public static bool fog { get; set; } = true;
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; }

		internal static void Load()
		{
			fog = true;
			skybox = null;
			ambientLight = default;
		}
	}

	/// <summary>Keeps its vertices; a position past the vertex count is ignored.</summary>
	public class LineRenderer : Component
	{
		public bool enabled = true;
		public Vector3[] positions { get; private set; } = new Vector3[0];
		public void SetVertexCount(int count)
		{
			Vector3[] p = positions;
			Array.Resize(ref p, count);
			positions = p;
		}
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length) positions[index] = position;
		}
		internal override void OnCopied() => positions = (Vector3[])positions.Clone();
	}

	public class ParticleEmitter : Component
	{
		public float maxEmission;
	}

	/// <summary>
	/// An empty class in this stub, unlike Unity's agent, which steers its object along the
	/// navigation mesh toward a destination.
	/// </summary>
	public class NavMeshAgent : Behaviour { }
}
