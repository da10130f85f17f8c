// The host side of the engine stand-in: it runs the frame loop that Unity would run (Awake, Start,
// Update, coroutines, invokes, physics messages, destroys, level loads), sets input for a frame,
// keeps the scenes that a host builds in code and gives scripts blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingLoad;
		internal static readonly List<string> errors = new List<string>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		static bool mouseOnScreen;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Where Debug.Log prints; null keeps quiet.
		public static Action<string> Output = Console.WriteLine;
		public static event Action<string> LevelLoaded;
		// Every error that a script logged or threw.
		public static IList<string> Errors { get { return errors; } }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			scenes.Clear();
			sceneNames.Clear();
			errors.Clear();
			destroys.Clear();
			contacts.Clear();
			pendingLevel = null;
			LevelLoaded = null;
			PlayerPrefs.ints.Clear();
			Input.held.Clear();
			Input.downFrame.Clear();
			Input.upFrame.Clear();
			Input.mouseUpFrame = -1;
			Input.axes.Clear();
			Input.touches = new Touch[0];
			mouseOnScreen = false;
			Time.timeScale = 1;
			Time.now = Time.unscaledNow = 0;
			Time.frameCount = 0;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Application.loadedLevelName = "";
			Random.seed = 0;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		// An asset, kept out of the scene: it is only copied by Instantiate.
		public static GameObject Prefab(GameObject go) { go.isPrefab = true; return go; }

		// Gives each unset object field of a script a blank placeholder named after the field.
		public static T Fill<T>(T script) where T : MonoBehaviour
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(script) as Object != null) continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject)) f.SetValue(script, Blank(f.Name));
				else if (t == typeof(Transform)) f.SetValue(script, new GameObject(f.Name).transform);
				else if (t == typeof(Material)) f.SetValue(script, new Material(f.Name));
				else if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
				else if (t == typeof(AnimationClip)) f.SetValue(script, new AnimationClip(f.Name, 1));
				else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
					f.SetValue(script, new GameObject(f.Name).AddComponent(t));
			}
			return script;
		}

		public static GameObject Blank(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Renderer>();
			return go;
		}

		public static void KeyDown(KeyCode key) { Input.held.Add(key); Input.downFrame[key] = Time.frameCount + 1; }
		public static void KeyUp(KeyCode key) { Input.held.Remove(key); Input.upFrame[key] = Time.frameCount + 1; }
		// Holds the key for one frame and lets it go on the next.
		public static void Press(KeyCode key) { KeyDown(key); Step(); KeyUp(key); Step(); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetTouches(int count) { Input.touches = new Touch[count]; }

		public static void MoveMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; mouseOnScreen = true; }
		// Lets go of the mouse button over a point of the screen on the next frame.
		public static void Click(Vector3 screenPosition)
		{
			MoveMouse(screenPosition);
			Input.mouseUpFrame = Time.frameCount + 1;
			Step();
		}
		public static void Click(GameObject target) { Click(ScreenPoint(target)); }
		public static Vector3 ScreenPoint(GameObject target) { return Camera.main.WorldToScreenPoint(target.collider.Center); }

		public static void Run(float seconds) { for (double end = Time.unscaledNow + seconds - 1e-6; Time.unscaledNow < end; ) Step(); }

		public static void Step() { Step(1 / 60f); }
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.unscaledNow += dt;

			// Awake waits here for the next Step once the object is active; Unity calls Awake as
			// soon as the component is added to, or instantiated on, an active object.
			foreach (MonoBehaviour mb in LiveScripts())
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			foreach (MonoBehaviour mb in LiveScripts())
				if (mb.enabled && mb.awoken && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start", null, false); }
			RaycastHit hover;
			// Of Unity's mouse messages, only OnMouseOver is sent. OnMouseEnter, OnMouseExit,
			// OnMouseDown and OnMouseUp never are, so a click reaches scripts only through Input.
			if (mouseOnScreen && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hover))
				Send(hover.collider.gameObject, "OnMouseOver", null, false, false);
			foreach (MonoBehaviour mb in LiveScripts())
				if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update", null, false);
			foreach (MonoBehaviour mb in LiveScripts())
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (!co.done && Time.frameCount >= co.resumeFrame && Time.now >= co.wakeTime - 1e-6)
						Advance(co);
			// Physics advances once per frame by the frame's scaled delta, and no FixedUpdate or
			// LateUpdate is ever called, unlike Unity's fixed-step loop.
			Simulate(Time.deltaTime);
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= Time.now + 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) LoadPending();
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			contacts.Clear();
			Application.loadedLevelName = name;
			pendingLoad.isDone = true;
			if (LevelLoaded != null) LevelLoaded(name);
			Action build;
			if (scenes.TryGetValue(name, out build)) build();
		}

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) yield return go;
		}

		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in Live()) all.AddRange(ScriptsIn(go, false));
			return all;
		}

		internal static List<MonoBehaviour> ScriptsIn(GameObject go, bool children)
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) all.Add((MonoBehaviour)c);
			if (children)
				foreach (Transform t in go.transform) all.AddRange(ScriptsIn(t.gameObject, true));
			return all;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in ScriptsIn(go, true))
				if (!mb.awoken && mb.gameObject.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake", null, false); }
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[key] = found;
		}

		// Sends a message to every script of the object; a method that returns IEnumerator becomes a coroutine.
		internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			bool any = false;
			foreach (MonoBehaviour mb in ScriptsIn(go, false))
				any |= Call(mb, name, value, hasValue);
			if (!any && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { hasValue ? value : ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
			try {
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine, name);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e)
		{
			errors.Add(e.ToString());
			Print("Exception: " + e);
		}

		internal static void Print(object message) { if (Output != null) Output(message + ""); }

		internal static void Advance(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Report(e);
					more = false;
					co.stack.Clear();
				}
				if (!more) {
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); }
					continue;
				}
				object y = top.Current;
				co.resumeFrame = Time.frameCount + 1;
				co.wakeTime = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : double.MinValue;
				return;
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			}
			go.destroyed = true;
			go.transform.SetParentRaw(null);
			objects.Remove(go);
		}

		static void Simulate(float dt)
		{
			List<Collider> solids = new List<Collider>(Physics.Solids());
			foreach (GameObject go in Live()) {
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += Physics.gravity * dt;
				Collider own = go.GetComponent<Collider>();
				float bottom = own && own.enabled ? own.Min.y : 0;
				go.transform.position += rb.velocity * dt;
				// Only a body that is not moving up gets stopped, by lifting it onto the top of a
				// solid that it overlaps. Sideways and upward hits pass through, where Unity's
				// physics would push the bodies apart.
				if (!own || !own.enabled || own.isTrigger || rb.velocity.y > 0) continue;
				foreach (Collider c in solids) {
					if (c.transform.IsChildOf(go.transform) || !c.Overlaps(own, 0) || c.Max.y > bottom + 0.01f) continue;
					go.transform.position += new Vector3(0, c.Max.y - own.Min.y, 0);
					rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
				}
			}

			List<Collider> all = Physics.Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> began = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Component ba = a.body, bb = b.body;
					if (ba != null && ba == bb) continue;
					bool touching = a.isTrigger || b.isTrigger
						? (ba != null || bb != null) && a.Overlaps(b, 0)
						: (Loose(ba) || Loose(bb)) && a.Overlaps(b, 0.001f);
					if (!touching) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!contacts.Contains(pair)) began.Add(pair);
				}
			List<Tuple<Collider, Collider>> ended = new List<Tuple<Collider, Collider>>();
			foreach (Tuple<Collider, Collider> pair in contacts)
				if (!now.Contains(pair) && all.Contains(pair.Item1) && all.Contains(pair.Item2)) ended.Add(pair);
			contacts = now;
			foreach (Tuple<Collider, Collider> p in began) {
				if (p.Item1.isTrigger || p.Item2.isTrigger) {
					Send(p.Item1.gameObject, "OnTriggerEnter", p.Item2, true, false);
					Send(p.Item2.gameObject, "OnTriggerEnter", p.Item1, true, false);
				} else {
					Collide(p.Item1, p.Item2);
					Collide(p.Item2, p.Item1);
				}
			}
			// Only trigger pairs get an exit message. OnCollisionExit and the Stay messages, which
			// Unity sends, are never sent here.
			foreach (Tuple<Collider, Collider> p in ended)
				if (p.Item1.isTrigger || p.Item2.isTrigger) {
					Send(p.Item1.gameObject, "OnTriggerExit", p.Item2, true, false);
					Send(p.Item2.gameObject, "OnTriggerExit", p.Item1, true, false);
				}
		}

		// A Rigidbody that is not kinematic; a collision needs one on either side, as in Unity's collision matrix.
		static bool Loose(Component body) { Rigidbody rb = body as Rigidbody; return rb != null && !rb.isKinematic; }

		// The collision message goes to the collider's object and to the object of its rigidbody.
		static void Collide(Collider self, Collider other)
		{
			Collision c = new Collision { collider = other, contacts = new[] { new ContactPoint { point = other.Center } } };
			Send(self.gameObject, "OnCollisionEnter", c, true, false);
			Rigidbody rb = self.attachedRigidbody;
			if (rb && rb.gameObject != self.gameObject) Send(rb.gameObject, "OnCollisionEnter", c, true, false);
		}
	}
}
