// Stands in for the Unity engine: the clock, the device, levels, resources and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Moved on by the frame step only, never by the wall clock.
	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	// The device. Hold, Release and PressKey are added for the host; a press or a release is
	// reported in the next frame only.
	public static class Input
	{
		static bool held, pressed, released, pressNext, releaseNext;
		static KeyCode? key, keyNext;
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => pressed;
		public static bool GetMouseButtonUp(int button) => released;
		public static bool GetKeyDown(KeyCode code) => key == code;

		public static void Hold(Vector3 point) { pressNext |= !held; held = true; mousePosition = point; }
		public static void Release() { releaseNext |= held; held = false; }
		public static void PressKey(KeyCode code) => keyNext = code;

		internal static void NextFrame()
		{
			pressed = pressNext; released = releaseNext; key = keyNext;
			pressNext = releaseNext = false; keyNext = null;
		}

		internal static void Clear() { held = false; NextFrame(); NextFrame(); mousePosition = Vector3.zero; }
	}

	public static class Resources
	{
		// The image under Resources/ at that path, beside the program.
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal string level;
		public float progress;
		public bool isDone, allowSceneActivation = true;
	}

	// A level that is asked for ends the scene at the end of that frame.
	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		public static int loadedLevel;
		internal static bool ending;

		public static void LoadLevel(string name) { loadedLevelName = name; loadedLevel = -1; ending = true; }
		public static void LoadLevel(int index) { loadedLevelName = null; loadedLevel = index; ending = true; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation { level = name };
			Engine.loads.Add(operation);
			return operation;
		}
	}

	// Added for the host, which does the engine's part: it runs the frames and clears the scene.
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; }
		internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();

		// Runs one frame; true when a level was asked for and the scene has ended.
		public static bool Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			var behaviours = GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in behaviours.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in behaviours)
			{
				if (b.enabled && !b.wasEnabled) Call(b, "OnEnable");
				b.wasEnabled = b.enabled;
			}
			foreach (var b in behaviours.Where(b => b.enabled && !b.started))
			{
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (var b in behaviours.Where(b => b.started)) if (b.enabled && b.gameObject.activeSelf) Call(b, "Update");
			foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList()) { invokes.Remove(invoke); Call(invoke.owner, invoke.method); }
			foreach (var routine in routines.Where(r => r.at <= Time.time && r.frame <= Time.frameCount).ToList()) { routines.Remove(routine); Resume(routine); }
			foreach (var load in loads.ToList())
			{
				if (load.progress < 0.9f) load.progress = Math.Min(0.9f, load.progress + 0.1f);
				else if (load.allowSceneActivation) { load.progress = 1; load.isDone = true; Application.LoadLevel(load.level); }
			}
			if (!Application.ending) return false;
			EndScene();
			return true;
		}

		// Clears the scene, the clock and the device.
		public static void Clear()
		{
			EndScene();
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Input.Clear();
		}

		static void EndScene()
		{
			GameObject.scene.Clear();
			invokes.Clear();
			routines.Clear();
			loads.Clear();
			Application.ending = false;
		}

		internal static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext()) return;
			routine.at = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			routine.frame = Time.frameCount + 1;
			routines.Add(routine);
		}

		internal static object Call(object target, string method, object value = null)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
