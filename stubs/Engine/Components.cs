// Stand-in for the Unity engine (headless, nothing drawn): looks kept as state, cameras, animation,
// box triggers, sound and text assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A shader, by name.</summary>
	public class Shader : Object
	{
		/// <summary>The shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>A texture; only its size is kept.</summary>
	public class Texture2D : Object
	{
		public int width, height;
		/// <summary>A texture of that size.</summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>Surface look of a renderer.</summary>
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Texture2D mainTexture;
		public Shader shader;
		/// <summary>A material with that shader.</summary>
		public Material(Shader shader) { this.shader = shader; }
	}

	/// <summary>Mesh data (none here).</summary>
	public class Mesh : Object { }

	/// <summary>Holds a mesh.</summary>
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	/// <summary>Draws its object (kept as state).</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material(null);
	}

	/// <summary>Draws a mesh.</summary>
	public class MeshRenderer : Renderer { }

	/// <summary>3D text.</summary>
	public class TextMesh : Component
	{
		public string text;
	}

	/// <summary>A light.</summary>
	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float intensity = 1;
	}

	/// <summary>A camera with an orthographic projection onto the screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Color backgroundColor;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.camera; } }

		/// <summary>World point to screen pixels.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float half = Screen.height / 2f / orthographicSize;
			return new Vector3(Screen.width / 2f + d.x * half, Screen.height / 2f + d.y * half, d.z);
		}

		/// <summary>Screen pixels to a world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	/// <summary>One clip's playback state.</summary>
	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
	}

	/// <summary>Plays clips (kept as state); enumerates its states.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();
		public bool isPlaying;
		/// <summary>Adds a state by name (the scene's clips).</summary>
		public void AddClip(string name) { states.Add(new AnimationState { name = name }); }
		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Sample() { }
		/// <summary>Enumerates the states.</summary>
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	/// <summary>Contact data of a collision.</summary>
	public class Collision { }

	/// <summary>A trigger volume.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Overlaps(Collider other) { return false; }
	}

	/// <summary>A box trigger around its object's position (parents' rotation and scale ignored).</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Overlaps(Collider other)
		{
			BoxCollider b = other as BoxCollider;
			if (b == null) return false;
			Vector3 d = transform.position + center - b.transform.position - b.center;
			return Math.Abs(d.x) * 2 < size.x + b.size.x && Math.Abs(d.y) * 2 < size.y + b.size.y && Math.Abs(d.z) * 2 < size.z + b.size.z;
		}
	}

	/// <summary>A sound, by name.</summary>
	public class AudioClip : Object { }

	/// <summary>Plays clips; the host shows each sound started.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; Host.Print("sound " + clip.name); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip one) { Host.Print("sound " + one.name); }
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Assets under Resources/ beside the program.</summary>
	public static class Resources
	{
		/// <summary>The text asset at that path, or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}
}
