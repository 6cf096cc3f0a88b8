// Stand-in for the rest of the Unity engine that the scripts call: Debug, Time, Screen, Application,
// scene loading, Input, renderers and textures, Resources, Animation, Animator, AudioSource and
// ParticleSystem. Each keeps its state plainly; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Application
	{
		/// <summary>Set once Quit is called; the host ends the program.</summary>
		public static bool quitRequested;
		public static string loadedLevelName { get { return Engine.activeScene; } }
		public static void Quit() { quitRequested = true; Engine.Quit(); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLoad = new AsyncOperation { sceneName = name };
			return Engine.pendingLoad;
		}
	}

	/// <summary>The scene is built at the end of the first frame in which allowSceneActivation is true.</summary>
	public class AsyncOperation
	{
		internal string sceneName;
		public bool allowSceneActivation = true;
		public bool isDone;
	}

	public sealed class SerializeField : Attribute { }

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the pointer, keys and touches; a press, a release, a key or an ended touch is seen for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool down, up;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); down = true; }
		public static void Drag(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void Release(float x, float y) { mousePosition = new Vector3(x, y, 0); up = true; }
		public static void Key(KeyCode key) { keys.Add(key); }
		public static void SetTouch(float x, float y, TouchPhase phase)
		{
			touches.Clear();
			touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
		}

		internal static void EndFrame()
		{
			down = up = false;
			keys.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class MeshRenderer : Renderer { }

	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder texture named by its path.</summary>
		public static Object Load(string path) { return new Texture2D { name = path }; }
	}

	/// <summary>A clip plays for clipLength seconds of game time.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1;
		public string clipName = "";
		float end = -1;
		public bool isPlaying { get { return Time.time < end; } }
		public bool Play() { end = Time.time + clipLength; return true; }
		public bool Play(string animation) { clipName = animation; return Play(); }
	}

	public class Animator : Behaviour { }

	/// <summary>A clip of clipLength seconds ends by itself; with 0 (music) it plays until Stop.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
		public float clipLength;
		bool playing;
		float end;
		public bool isPlaying { get { return playing && (clipLength <= 0 || Time.time < end); } }
		public void Play() { playing = true; end = Time.time + clipLength; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		public float duration;
		bool playing;
		float end;
		public bool isPlaying { get { return playing && (duration <= 0 || Time.time < end); } }
		public void Play() { playing = true; end = Time.time + duration; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}

namespace UnityEngine.UI
{
	// Named by the scripts' usings; nothing in it is called.
	internal static class Placeholder { }
}
