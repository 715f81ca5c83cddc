// Stand-in for the Unity engine: the player loop, which the host drives a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A scene load wakes every behaviour: all Awakes in the order the scene made them, then all Starts. Each
	/// frame of 1/60 s calls every Update, steps the coroutines, then calls every OnGUI.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>The host's part: builds scene n (0 is the menu, 1 to 3 the tracks).</summary>
		public static Action<int> sceneBuilder;
		/// <summary>Set by Application.Quit: the host ends its loop.</summary>
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int pendingLevel = -1;
		static List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>The scene's objects go, statics stay, and the host builds the level.</summary>
		public static void LoadLevel(int level)
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			Application.loadedLevel = level;
			sceneBuilder(level);
			Wake();
		}

		public static void Frame()
		{
			Time.unscaledTime += 1 / 60f;
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Wake();
			Call("Update");
			foreach (IEnumerator routine in coroutines.ToArray())
			{
				if (!routine.MoveNext()) coroutines.Remove(routine);
			}
			GUILayout.NewFrame();
			Call("OnGUI");
			Input.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>Runs the routine to its first yield; each frame after that steps it once.</summary>
		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		static void Wake()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				if (!behaviours[i].awoken)
				{
					behaviours[i].awoken = true;
					Invoke(behaviours[i], "Awake");
				}
			}
			for (int i = 0; i < behaviours.Count; i++)
			{
				if (!behaviours[i].started)
				{
					behaviours[i].started = true;
					Invoke(behaviours[i], "Start");
				}
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.enabled) Invoke(behaviour, message);
			}
		}

		/// <summary>Calls the behaviour's method of that name, private or not, as Unity does.</summary>
		static void Invoke(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
