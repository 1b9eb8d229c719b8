// Stand-in for the Unity engine's runtime: the scene's objects, Unity's lifecycle order, the frame
// loop with its fixed step, coroutines, deferred Destroy, Instantiate as a deep copy, scene
// loading through builders, the trigger/collision pass, and the small host API that the example
// program and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static string pendingLoad, missingScene;
		static bool pendingAdditive;
		static AsyncOperation pendingOperation;
		static int building;
		static List<Collider> colliderCache;
		internal static float levelLoadTime;
		internal static bool quitRequested;

		/// <summary>Everything printed (Debug.Log, stand-ins); errors thrown by scripts also go to Errors.</summary>
		public static readonly List<string> Output = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		/// <summary>The pictures Graphics.DrawTexture drew in this frame's OnGUI, with their screen rects.</summary>
		public static readonly List<KeyValuePair<Texture, Rect>> Drawn = new List<KeyValuePair<Texture, Rect>>();
		public static bool Echo = true;
		public static bool QuitRequested { get { return quitRequested; } }
		public const float FrameTime = 0.02f;

		internal static void Print(string line)
		{
			Output.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// ---- scenes -------------------------------------------------------------------------

		/// <summary>Adds a scene builder under its name.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			builders[name] = builder;
		}

		/// <summary>Runs the code as scene setup: Awake and OnEnable wait until it has finished, as when a scene file loads.</summary>
		public static void Build(Action setup)
		{
			building++;
			try { setup(); }
			finally { building--; }
			if (building == 0) foreach (GameObject root in Roots()) Activate(root);
		}

		/// <summary>Loads a scene now (outside the frame loop), as the program does at start.</summary>
		public static void LoadScene(string name)
		{
			RequestLoad(name, false);
			ProcessLoad();
		}

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			pendingLoad = name;
			pendingAdditive = additive;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		static void ProcessLoad()
		{
			string name = pendingLoad;
			AsyncOperation op = pendingOperation;
			bool additive = pendingAdditive;
			pendingLoad = null;
			Action builder;
			if (!builders.TryGetValue(name, out builder))
			{
				if (name != missingScene) Debug.Log("Level '" + name + "' could not be loaded: no scene builder has that name");
				missingScene = name;
				op.isDone = true;
				return;
			}
			missingScene = null;
			if (!additive)
			{
				foreach (GameObject root in Roots().Where(r => !r.keepOnLoad).ToList()) DestroyNow(root);
				Application.loadedLevelName = name;
				levelLoadTime = Time.time;
			}
			Build(builder);
			op.isDone = true;
		}

		// ---- objects ------------------------------------------------------------------------

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			colliderCache = null;
		}
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed); }
		static IEnumerable<GameObject> Roots() { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToList(); }

		/// <summary>Takes an object out of the scene as a template for Instantiate (a Resources prefab).</summary>
		public static T MakePrefab<T>(T obj, string resourcePath) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				objects.Remove(t.gameObject);
				t.gameObject.inScene = false;
				foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			go.prefab = true;
			colliderCache = null;
			if (resourcePath != null) Resources.registry[resourcePath] = obj;
			return obj;
		}
		/// <summary>Puts a texture, material, clip or prefab into the Resources registry.</summary>
		public static void AddResource(string path, Object obj) { Resources.registry[path] = obj; }

		/// <summary>Unity's GameObject.Find: active objects only; "a/b" is a path below an object named a.</summary>
		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				bool rootOnly = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in objects)
				{
					if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (rootOnly && g.transform.parent != null)) continue;
					Transform t = g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in objects) if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal static List<Collider> ActiveColliders()
		{
			if (colliderCache == null)
				colliderCache = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
			return colliderCache.Where(c => !c.destroyed && c.enabled).ToList();
		}

		// ---- lifecycle ----------------------------------------------------------------------

		static void Walk(GameObject go, Action<GameObject> action)
		{
			if (!go.active || go.destroyed) return;
			action(go);
			foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, action);
		}

		internal static void Activate(GameObject go)
		{
			colliderCache = null;
			if (building > 0 || !go.activeInHierarchy) return;
			Walk(go, g =>
			{
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
			});
		}
		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable", null, false); }
		}
		internal static void Deactivate(GameObject go)
		{
			colliderCache = null;
			if (go.activeInHierarchy) Walk(go, Sleep);
		}
		static void Sleep(GameObject g)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
			{
				foreach (Coroutine c in mb.coroutines) c.done = true;
				if (mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
			}
		}
		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			colliderCache = null;
			if (!go.inScene) return;
			if (wasActive && !go.activeInHierarchy) Walk(go, Sleep);
			else if (!wasActive && go.activeInHierarchy) Activate(go);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || building > 0 || !mb.awoken || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled && !mb.live) { mb.live = true; Call(mb, "OnEnable", null, false); }
			else if (!mb.enabled && mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
		}
		internal static void ComponentAdded(Component c)
		{
			colliderCache = null;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !c.gameObject.inScene) return;
			behaviours.Add(mb);
			if (building == 0) Wake(mb);
		}

		// ---- messages -----------------------------------------------------------------------

		static MethodInfo Method(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name (private ones too); an IEnumerator result runs as a coroutine. Errors are printed.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, bool runRoutine = true)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : null };
			if (ps.Length == 1 && hasArg && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return null;
			try
			{
				object result = m.Invoke(mb, args);
				if (runRoutine && result is IEnumerator routine) StartCoroutine(mb, routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Fail(mb.GetType().Name + "." + name, e.InnerException);
				return null;
			}
		}
		static void Fail(string where, Exception e)
		{
			string line = "error in " + where + ": " + e.GetType().Name + ": " + e.Message;
			Errors.Add(line + "\n" + e.StackTrace);
			Print(line);
		}
		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) Call(mb, method, value, hasValue);
		}

		// ---- coroutines ---------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			if (routine == null) { c.done = true; return c; }
			owner.coroutines.Add(c);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static bool Waiting(Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForSeconds) return Time.time < c.resumeAt;
			if (w is AsyncOperation op) return !op.isDone;
			if (w is WWW www) return !www.isDone;
			if (w is Coroutine inner) return !inner.done;
			return c.resumeAt > Time.frameCount;
		}
		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed) { c.done = true; return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Fail(c.owner.GetType().Name + " coroutine", e); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			c.waitingFor = y;
			if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
			else if (y is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested);
			else if (!(y is AsyncOperation || y is WWW || y is Coroutine)) c.resumeAt = Time.frameCount + 1;
		}
		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && !Waiting(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour mb in behaviours) mb.coroutines.RemoveAll(c => c.done);
		}
		// ---- destroy and instantiate --------------------------------------------------------

		internal static void QueueDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			colliderCache = null;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Walk(go, Sleep);
				List<Transform> tree = go.transform.SelfAndDescendants().ToList();
				foreach (Transform t in tree)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken) Call(mb, "OnDestroy", null, false);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb) behaviours.Remove(mb);
					}
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.live) { mb.live = false; Call(mb, "OnDisable", null, false); }
					if (mb.awoken) Call(mb, "OnDestroy", null, false);
					behaviours.Remove(mb);
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component) CopyFields((Object)pair.Key, (Object)pair.Value, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			foreach (Transform t in root.transform.SelfAndDescendants())
			{
				Register(t.gameObject);
				foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
			}
			Activate(root);
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, isStatic = src.isStatic, active = src.active };
			map[src] = copy;
			map[src.transform] = copy.transform;
			if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
			foreach (Component c in src.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}
		static readonly Assembly engineAssembly = typeof(Host).Assembly;
		/// <summary>As Unity's serializer does for a new script: empty strings, arrays, lists and
		/// serializable classes where a serialized field is null.</summary>
		internal static void InitSerialized(object obj)
		{
			for (Type t = obj.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(obj) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null && ft != obj.GetType())
					{
						object value = Activator.CreateInstance(ft);
						InitSerialized(value);
						f.SetValue(obj, value);
					}
				}
		}
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (src is Object && t.Assembly != engineAssembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}
		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (value is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value is IDictionary) return Activator.CreateInstance(type, value);
			if (type.IsClass && type.IsSerializable && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
			{
				if (map.TryGetValue(value, out mapped)) return mapped;
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// ---- the frame loop -----------------------------------------------------------------

		static void ForLive(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.live && mb.started && !mb.destroyed) Call(mb, message, null, false);
		}
		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start", null, false); }
		}

		/// <summary>One frame: Start, FixedUpdate and the physics step, Update, coroutines, LateUpdate, OnGUI, then destroys and a scene load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += FrameTime;
			RunStarts();
			Time.deltaTime = Time.fixedDeltaTime;
			ForLive("FixedUpdate");
			PhysicsStep(Time.fixedDeltaTime);
			Time.deltaTime = FrameTime;
			RunStarts();
			ForLive("Update");
			StepCoroutines();
			ForLive("LateUpdate");
			Event.current.type = EventType.Repaint;
			Drawn.Clear();
			ForLive("OnGUI");
			foreach (var p in pendingDestroy.Where(p => p.Value <= Time.time + 1e-4f).ToList())
			{
				pendingDestroy.Remove(p);
				DestroyNow(p.Key);
			}
			if (pendingLoad != null) ProcessLoad();
			Input.buttonsBefore = (bool[])Input.buttons.Clone();
			Input.keysBefore = new HashSet<KeyCode>(Input.keys);
			Input.lastMouse = Input.mouse;
		}

		/// <summary>Runs frames for the given number of seconds (or until Quit).</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		// ---- physics ------------------------------------------------------------------------

		static bool IsDynamic(Collider c) { return c.attachedRigidbody != null || c.gameObject.GetComponentInParent<CharacterController>() != null; }
		static bool Kinematic(Collider c) { return c.attachedRigidbody != null && c.attachedRigidbody.isKinematic; }
		static GameObject BodyObject(Collider c) { Rigidbody r = c.attachedRigidbody; return r != null ? r.gameObject : c.gameObject; }

		static void PhysicsStep(float dt)
		{
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Rigidbody r in g.components.OfType<Rigidbody>()) r.Integrate(dt);
			// Wheel colliders only feel the ground through their suspension ray: no trigger or collision messages.
			List<Collider> all = ActiveColliders().Where(c => !(c is WheelCollider)).ToList();
			Rest(all);
			Dictionary<Collider, Bounds> boxes = all.ToDictionary(c => c, c => c.bounds);
			HashSet<Collider> dynamic = new HashSet<Collider>(all.Where(IsDynamic));
			Dictionary<Collider, GameObject> bodies = all.ToDictionary(c => c, BodyObject);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider a in dynamic)
				foreach (Collider b in all)
				{
					if (a == b || (dynamic.Contains(b) && a.GetInstanceID() > b.GetInstanceID())) continue;
					if (bodies[a] == bodies[b] || !boxes[a].Intersects(boxes[b])) continue;
					// As in the engine, two kinematic bodies touching send triggers but no collision messages.
					if (!a.isTrigger && !b.isTrigger && Kinematic(a) && Kinematic(b)) continue;
					now.Add(Tuple.Create(a, b));
				}
			foreach (var pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				bool entered = !touching.Contains(pair);
				if (trigger) Contact(pair, entered ? "OnTriggerEnter" : "OnTriggerStay", false);
				else if (entered) Contact(pair, "OnCollisionEnter", true);
				else Contact(pair, "OnCollisionStay", true);
			}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
			{
				if (pair.Item1 == null || pair.Item2 == null || !pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy) continue;
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) Contact(pair, "OnTriggerExit", false);
				else Contact(pair, "OnCollisionExit", true);
			}
			touching = now;
		}
		/// <summary>How far a solid top may reach up into a free body's bottom and still carry it (a fork rises 2 cm a step), and
		/// how far below it one still catches it (the host's UI lies far below the world).</summary>
		const float StepHeight = 0.1f, MaxDrop = 10f;
		/// <summary>The solid collider each free body rested on last step, and where that collider's box centre was then.</summary>
		static Dictionary<Rigidbody, KeyValuePair<Collider, Vector3>> resting = new Dictionary<Rigidbody, KeyValuePair<Collider, Vector3>>();
		/// <summary>Resting instead of a solver: a free body (not kinematic, with gravity, not frozen) first moves along as the solid
		/// collider it rested on moved, then sits on the highest solid top under its centre that reaches at most StepHeight above
		/// its bottom and at most MaxDrop below it. So it rises with a support that lifts it and drops back onto what is under it
		/// when that support sinks or goes; with nothing under it, it stays where it is.</summary>
		static void Rest(List<Collider> all)
		{
			List<Collider> solid = all.Where(c => !c.isTrigger && !(c is CharacterController)).ToList();
			Dictionary<Rigidbody, KeyValuePair<Collider, Vector3>> next = new Dictionary<Rigidbody, KeyValuePair<Collider, Vector3>>();
			foreach (IGrouping<Rigidbody, Collider> body in solid.Where(c => c.attachedRigidbody != null).GroupBy(c => c.attachedRigidbody))
			{
				Rigidbody r = body.Key;
				if (r.isKinematic || !r.useGravity || r.constraints == RigidbodyConstraints.FreezeAll) continue;
				KeyValuePair<Collider, Vector3> was;
				if (resting.TryGetValue(r, out was) && !was.Key.destroyed)
				{
					Vector3 moved = was.Key.bounds.center - was.Value;
					r.transform.position += new Vector3(moved.x, 0f, moved.z);
				}
				Bounds box = body.First().bounds;
				foreach (Collider c in body) { box.Encapsulate(c.bounds.min); box.Encapsulate(c.bounds.max); }
				Collider under = null;
				float top = 0f;
				foreach (Collider s in solid)
				{
					Bounds b = s.bounds;
					if (s.attachedRigidbody == r || b.max.y > box.min.y + StepHeight || b.max.y < box.min.y - MaxDrop || (under != null && b.max.y <= top)) continue;
					if (box.center.x < b.min.x || box.center.x > b.max.x || box.center.z < b.min.z || box.center.z > b.max.z) continue;
					under = s;
					top = b.max.y;
				}
				if (under == null) continue;
				r.transform.position += Vector3.up * (top - box.min.y);
				next[r] = new KeyValuePair<Collider, Vector3>(under, under.bounds.center);
			}
			resting = next;
		}
		static void Contact(Tuple<Collider, Collider> pair, string message, bool collision)
		{
			Tell(pair.Item1, pair.Item2, message, collision);
			if (pair.Item1 != null && pair.Item2 != null) Tell(pair.Item2, pair.Item1, message, collision);
		}
		static void Tell(Collider self, Collider other, string message, bool collision)
		{
			if (self == null || other == null) return;
			object arg = other;
			if (collision)
			{
				Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
				Vector3 va = a != null ? a.velocity : Vector3.zero, vb = b != null ? b.velocity : Vector3.zero;
				Vector3 point = (self.bounds.center + other.bounds.center) * 0.5f;
				arg = new Collision { collider = other, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point, normal = (self.bounds.center - other.bounds.center).normalized, thisCollider = self, otherCollider = other } } };
			}
			Send(self.gameObject, message, arg, true);
			GameObject body = BodyObject(self);
			if (body != self.gameObject) Send(body, message, arg, true);
		}

		// ---- input --------------------------------------------------------------------------

		/// <summary>Puts the pointer down at a screen point and runs a frame.</summary>
		public static void PointerDown(Vector2 screen) { Input.mouse = screen; Input.buttons[0] = true; Frame(); }
		/// <summary>Moves the pointer (held or not) and runs a frame.</summary>
		public static void PointerMove(Vector2 screen) { Input.mouse = screen; Frame(); }
		/// <summary>Releases the pointer and runs a frame.</summary>
		public static void PointerUp() { Input.buttons[0] = false; Frame(); }
		/// <summary>Presses a key for one frame, then releases it for one frame.</summary>
		public static void Key(KeyCode key) { Input.keys.Add(key); Frame(); Input.keys.Remove(key); Frame(); }
		/// <summary>Types text: it is Input.inputString for one frame.</summary>
		public static void TypeText(string text) { Input.inputString = text; Frame(); Input.inputString = ""; }

		/// <summary>Where an object is on screen: a GUITexture's rect centre, else its collider centre (or position)
		/// through the first camera in its own root hierarchy, else the main camera.</summary>
		public static Vector2 ScreenPointOf(GameObject go)
		{
			GUITexture gt = go.GetComponent<GUITexture>();
			if (gt != null) return gt.GetScreenRect().center;
			Collider col = go.GetComponent<Collider>();
			Vector3 p = col != null ? col.bounds.center : go.transform.position;
			Camera cam = go.transform.root.gameObject.GetComponentsInChildren<Camera>().FirstOrDefault(c => c.enabled) ?? Camera.main;
			return cam == null ? Vector2.zero : (Vector2)cam.WorldToScreenPoint(p);
		}

		/// <summary>An object by name as the host's typed commands find it: active first, else any in the scene.</summary>
		public static GameObject Named(string name)
		{
			return Find(name) ?? objects.FirstOrDefault(g => !g.destroyed && g.name == name);
		}

		/// <summary>Destroys every object (OnDisable, OnDestroy), as Unity does when the program ends.</summary>
		public static void Unload()
		{
			foreach (GameObject root in Roots()) DestroyNow(root);
		}

		/// <summary>Empties everything: objects (even DontDestroyOnLoad ones), builders, resources, saves, input and time.</summary>
		public static void Reset()
		{
			Unload();
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); builders.Clear();
			touching.Clear(); Resources.registry.Clear(); PlayerPrefs.values.Clear(); Output.Clear(); Errors.Clear(); Drawn.Clear();
			pendingLoad = null; building = 0; colliderCache = null; quitRequested = false;
			Input.buttons = new bool[3]; Input.buttonsBefore = new bool[3]; Input.keys.Clear(); Input.keysBefore.Clear();
			Input.mouse = Input.lastMouse = Vector3.zero;
			Time.time = 0f; Time.frameCount = 0; levelLoadTime = 0f; Application.loadedLevelName = "";
			AudioListener.volume = 1f;
		}
	}
}
