// Stand-in of Unity 4's runtime services for the game's scripts: time, input, levels, saved ints,
// logging and the yield instructions. The host side (Host.cs) sets input and advances time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaledNow;
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)now; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None, Backspace, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int mouseUpFrame = -1;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f == Time.frameCount; }
		public static bool GetKeyUp(KeyCode key) { int f; return upFrame.TryGetValue(key, out f) && f == Time.frameCount; }
		/// <summary>
		/// An axis the host has not set reads 0, unlike Unity, which throws for an axis missing
		/// from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		/// <summary>
		/// Buttons other than 0 always read false here.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUpFrame == Time.frameCount; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Jumps from 0 to 1, unlike Unity, which reports loading progress in between.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Host.sceneNames.IndexOf(loadedLevelName); } }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static void LoadLevel(int index) { LoadLevel(Host.sceneNames[index]); }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			Host.pendingLevel = levelName;
			Host.pendingLoad = new AsyncOperation();
			return Host.pendingLoad;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message); }
		public static void LogError(object message) { Host.errors.Add(message + ""); Host.Print("Error: " + message); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
