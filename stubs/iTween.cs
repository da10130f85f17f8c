// Stand-in of the iTween tween library for the game's scripts, written from its callers: each tween
// is a script on the tweened object that the frame loop runs; when it ends it sends its oncomplete
// message. Paths are followed point to point.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInExpo, easeOutExpo, easeInOutExpo, linear }

	enum Kind { Move, Rotate, Fade }

	static GameObject cameraFade;

	Hashtable args;
	Kind kind;
	float time, delay, elapsed;
	bool begun, finished, ignoreTimeScale, local, orient;
	EaseType ease;
	Vector3[] points;
	float[] lengths;
	Quaternion fromRotation, toRotation;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	// One step toward the target on each call.
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 to = Target(t.position, args);
		t.position += (to - t.position) * Mathf.Clamp01(Time.deltaTime / Number(args, "time", 1));
	}

	// The full-screen fade: a blank object whose colour's alpha is the fade's amount.
	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade) {
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		}
		return cameraFade;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		Hashtable fade = (Hashtable)args.Clone();
		fade["alpha"] = args["amount"];
		FadeTo(CameraFadeAdd(), fade);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
	}

	/// <summary>
	/// This stub draws nothing. iTween's DrawPath draws the path as gizmo lines.
	/// </summary>
	public static void DrawPath(Transform[] path, Color color) { }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) old.End();
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
		// Only the keys read here and in Begin, Update and Target take effect in this stub.
		// iTween's other keys, such as speed in place of time, or looptype, are ignored here,
		// while iTween honours them.
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
		tween.orient = args["orienttopath"] is bool && (bool)args["orienttopath"];
		object e = args["easetype"];
		tween.ease = e is EaseType ? (EaseType)e : e is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)e) : EaseType.easeOutExpo;
	}

	static float Number(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	static Vector3 Target(Vector3 from, Hashtable args)
	{
		object p = args["position"];
		Vector3 to = p is Transform ? ((Transform)p).position : p is Vector3 ? (Vector3)p : from;
		if (args.ContainsKey("x")) to.x = Number(args, "x", 0);
		if (args.ContainsKey("y")) to.y = Number(args, "y", 0);
		if (args.ContainsKey("z")) to.z = Number(args, "z", 0);
		return to;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		begun = true;
		if (kind == Kind.Move) {
			Transform[] path = args["path"] as Transform[];
			points = path == null ? new[] { Position, Target(Position, args) } : new Vector3[path.Length + 1];
			if (path != null) {
				points[0] = Position;
				for (int i = 0; i < path.Length; i++) points[i + 1] = path[i].position;
			}
			lengths = new float[points.Length];
			for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		} else if (kind == Kind.Rotate) {
			object r = args["rotation"];
			fromRotation = transform.rotation;
			toRotation = r is Transform ? ((Transform)r).rotation : Quaternion.Euler((Vector3)r);
		} else if (renderer) {
			fromAlpha = renderer.material.color.a;
			toAlpha = Number(args, "alpha", 0);
		}
	}

	void Update()
	{
		if (finished) return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Apply(Ease(t));
		if (t < 1) return;
		End();
		object target = args["oncompletetarget"] ?? gameObject;
		if (args["oncomplete"] is string) Host.Send((GameObject)target, (string)args["oncomplete"], args["oncompleteparams"], args.ContainsKey("oncompleteparams"), false);
	}

	void Apply(float k)
	{
		if (kind == Kind.Move) {
			float along = k * lengths[lengths.Length - 1];
			int i = 1;
			while (i < points.Length - 1 && lengths[i] < along) i++;
			float span = lengths[i] - lengths[i - 1];
			Vector3 next = span <= 0 ? points[i] : Vector3.Lerp(points[i - 1], points[i], (along - lengths[i - 1]) / span);
			if (orient && next != Position) transform.LookAt(local && transform.parent ? transform.parent.TransformPoint(next) : next);
			Position = next;
		} else if (kind == Kind.Rotate) {
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, k);
		} else if (renderer) {
			Color c = renderer.material.color;
			c.a = fromAlpha + (toAlpha - fromAlpha) * k;
			renderer.material.color = c;
		}
	}

	float Ease(float t)
	{
		switch (ease) {
		case EaseType.linear: return t;
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2 - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
		case EaseType.easeInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
		case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		default: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
		}
	}

	void End()
	{
		finished = true;
		Destroy(this);
	}
}
