// Stand-in of Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour) for the
// game's scripts. Not an engine: the frame loop that drives these objects lives in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Prints the short type name, unlike Unity, which uses the namespace-qualified one, such
		/// as UnityEngine.Camera.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }

		public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Component c = original as Component;
			GameObject source = c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Cloner.CloneTree(source, null, map);
			Cloner.CopyComponents(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.AwakeTree(copy);
			return c ? map[c] : copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.active || t.gameObject.isPrefab) return false;
				return !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (!value)
				foreach (MonoBehaviour mb in Host.ScriptsIn(this, true)) mb.StopAllCoroutines();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// No Awake or OnEnable runs inside this method, unlike Unity, which runs them on the new
		/// script before AddComponent returns.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Cloner.FillSerialized(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add(c as T);
			return found.ToArray();
		}
		/// <summary>
		/// The object's own component is returned even when the object itself is inactive, unlike
		/// Unity, which returns components only from active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform) {
				if (!child.gameObject.active) continue;
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, true); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, false); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, true); }
		void SendMessageUpwards(string methodName, object value, bool hasValue)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parent)
				any |= Host.Send(t.gameObject, methodName, value, hasValue, false);
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Live())
				if (go.name == name) return go;
			return null;
		}
		/// <summary>
		/// A tag that no object carries gives null here, and an empty array below, unlike Unity,
		/// which throws for a tag not defined in its settings.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.Live())
				if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.Live())
				if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { gameObject.SendMessageUpwards(methodName, value); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }

		// Copies what Unity would serialize when the object is instantiated; map points references into the copy.
		internal virtual void CopyFrom(Component source, Func<object, object> map) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so turning it on or off calls no OnEnable or OnDisable, unlike Unity,
		/// whose enabled property does.
		/// </summary>
		public bool enabled = true;
		internal override void CopyFrom(Component source, Func<object, object> map) { enabled = ((Behaviour)source).enabled; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int resumeFrame;
		internal double wakeTime = double.MinValue;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
		}

		internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = this, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Host.Advance(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.methodName == methodName) co.done = true;
			coroutines.RemoveAll(co => co.done);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines) co.done = true;
			coroutines.Clear();
		}

		/// <summary>
		/// Invoke runs as a coroutine here, so StopAllCoroutines also cancels it, unlike Unity,
		/// where Invoke calls survive StopAllCoroutines.
		/// </summary>
		public void Invoke(string methodName, float time) { StartCoroutine(Repeat(methodName, time, -1), null); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Repeat(methodName, time, repeatRate), null); }

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true) {
				Host.Call(this, methodName, null, false);
				if (repeatRate < 0) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			// Public fields of any type are copied, and values other than Unity objects, lists and
			// arrays stay shared with the source, unlike Unity, which skips unserializable types
			// and deep-copies serializable classes.
			foreach (FieldInfo f in Cloner.SerializedFields(GetType()))
				f.SetValue(this, map(f.GetValue(source)));
		}
	}

	// Copies hierarchies for Instantiate and gives new scripts what Unity's serializer would.
	static class Cloner
	{
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
		}

		// Unity's serializer never leaves a script's list, array or string field null.
		internal static void FillSerialized(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			// Only strings, arrays, lists and AnimationCurve are filled; a field of a serializable
			// class stays null, unlike Unity, which creates an instance.
			foreach (FieldInfo f in SerializedFields(c.GetType())) {
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
			}
		}

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			for (int i = 1; i < source.components.Count; i++) {
				Component c = source.components[i];
				if (c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			Transform st = source.transform, ct = copy.transform;
			ct.SetParentRaw(parent);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Transform child in st)
				if (!child.gameObject.destroyed) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		internal static void CopyComponents(Dictionary<Object, Object> map)
		{
			Func<object, object> remap = null;
			remap = value => {
				Object o = value as Object;
				if (o != null && map.ContainsKey(o)) return map[o];
				IList list = value as IList;
				if (list == null) return value;
				IList copy = value is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
				for (int i = 0; i < list.Count; i++)
					if (copy is Array) copy[i] = remap(list[i]); else copy.Add(remap(list[i]));
				return copy;
			};
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					((Component)pair.Value).CopyFrom((Component)pair.Key, remap);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are discarded, unlike Unity, whose attribute keeps them in min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
