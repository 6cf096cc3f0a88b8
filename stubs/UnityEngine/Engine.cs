// Stand-in for the Unity engine's player loop and scene manager. The host (the example program or a
// test) names a builder for each scene, loads the first one and steps the loop by a time; the
// scripts' Awake, Start, FixedUpdate, Update, LateUpdate, Invoke and coroutines run from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending { public MonoBehaviour target; public string method; public float due; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Pending> invokes = new List<Pending>();
		static List<Routine> routines = new List<Routine>();
		static bool building;
		internal static string activeScene = "";
		internal static AsyncOperation pendingLoad;
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Names the code that builds a scene, as a scene file would hold it.</summary>
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Forgets every object, scene and pending call, so a test starts from nothing.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); scenes.Clear(); invokes.Clear(); routines.Clear();
			pendingLoad = null; activeScene = ""; Time.time = 0; Time.timeScale = 1; Application.quitRequested = false;
			Input.EndFrame();
		}

		/// <summary>Runs the loop for a time, one 0.02 s step after another.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += Time.fixedDeltaTime) Step();
		}

		/// <summary>One frame: Start, FixedUpdate and the bodies' move, Update, LateUpdate, Invoke, coroutines, a scene change.</summary>
		public static void Step()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> started;
			do
			{
				started = Running().Where(b => !b.started).ToList();
				foreach (Behaviour b in started) { b.started = true; Call(b, "Start"); }
			} while (started.Count > 0);
			foreach (Behaviour b in Running()) Call(b, "FixedUpdate");
			foreach (Rigidbody body in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()))
			{
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
			}
			foreach (Behaviour b in Running()) Call(b, "Update");
			foreach (Behaviour b in Running()) Call(b, "LateUpdate");
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToList())
			{
				invokes.Remove(p);
				if (p.target) Call(p.target, p.method);
			}
			List<Routine> current = routines;
			routines = new List<Routine>();
			foreach (Routine r in current) Resume(r);
			if (pendingLoad != null && pendingLoad.allowSceneActivation)
			{
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				LoadScene(op.sceneName);
				op.isDone = true;
			}
			Input.EndFrame();
		}

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the named scene and wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in Live().Where(g => !g.kept && g.transform.parent == null).ToList()) Destroy(g);
			activeScene = name;
			Build(scenes[name]);
		}

		/// <summary>Makes objects in code, as a scene file would hold them, then wakes them.</summary>
		public static void Build(Action build)
		{
			int first = objects.Count;
			building = true;
			build();
			building = false;
			foreach (GameObject g in objects.Skip(first).ToList()) Wake(g);
		}

		/// <summary>Makes an object a prefab: kept out of the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.asset = true;
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
			return g;
		}

		/// <summary>The application quits: every object hears OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (GameObject g in Live().ToList()) g.SendMessage("OnApplicationQuit");
		}

		/// <summary>The application is paused or resumed: every object hears OnApplicationPause with the flag.</summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject g in Live().ToList()) g.SendMessage("OnApplicationPause", paused);
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.asset); }

		internal static IEnumerable<Component> Find(Type type)
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		static List<Behaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => !b.destroyed && b.enabled).Cast<Behaviour>().ToList();
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		/// <summary>Awake, once, on each component of an active object that is not being built or kept as a prefab.</summary>
		internal static void Wake(GameObject g)
		{
			if (building || g.asset || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList())
			{
				if (c.awoken || c.destroyed) continue;
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Call(Component target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = target.GetType(); m == null && t != typeof(Component); t = t.BaseType)
				{
					m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				}
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Pending { target = target, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => p.target == target && p.method == method);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Resume(new Routine { owner = owner, body = body }); }

		// Runs to the next yield; whatever it yields waits one frame.
		static void Resume(Routine r)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy) return;
			if (r.body.MoveNext()) routines.Add(r);
		}

		internal static void Keep(Object obj)
		{
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			MarkKept(g);
		}

		static void MarkKept(GameObject g)
		{
			g.kept = true;
			foreach (Transform child in g.transform.children) MarkKept(child.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)obj;
			foreach (Component part in g.components) part.destroyed = true;
			foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
			g.transform.SetParent(null);
		}

		/// <summary>Copies an object with its children and components; references into the copied tree point at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform);
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Material m) return new Material(m);
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
