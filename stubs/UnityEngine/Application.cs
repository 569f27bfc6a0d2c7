// Stand-in for UnityEngine.Application: levels by index and name, loaded at the end of the frame
// (asynchronous loads over a few frames; plain loads asked for while a level loads follow it at
// once), with what each level holds built by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		internal bool additive;
		internal int frames;

		public bool allowSceneActivation = true;

		public float progress { get; internal set; }

		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		internal static readonly List<string> levels = new List<string>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		public static bool isEditor { get; internal set; }
		internal static bool quitRequested;
		public static int targetFrameRate = -1;

		public static int levelCount { get { return levels.Count; } }

		public static void Quit() { quitRequested = true; }

		public static void LoadLevel(int index) { Queue(index, false, 3); }

		public static void LoadLevel(string name) { Queue(levels.IndexOf(name), false, 3, name); }

		public static AsyncOperation LoadLevelAsync(int index) { return Queue(index, false, 0); }

		public static AsyncOperation LoadLevelAsync(string name) { return Queue(levels.IndexOf(name), false, 0, name); }

		public static void LoadLevelAdditive(string name) { Queue(levels.IndexOf(name), true, 3, name); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(levels.IndexOf(name), true, 0, name); }

		static AsyncOperation Queue(int index, bool additive, int frames, string name = null)
		{
			if (index < 0 || index >= levels.Count)
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation { level = index, additive = additive, frames = frames };
			loads.Add(op);
			return op;
		}

		// At the end of each frame an asynchronous load advances by 0.3 up to 0.9, then activates
		// once allowed; a plain load happens at the end of the frame it was asked in.
		// Plain loads asked for while a level loads (by its objects' Awake) load right after it.
		internal static void EndOfFrame()
		{
			AsyncOperation[] pending = loads.ToArray();
			while (pending.Length > 0)
			{
				foreach (AsyncOperation op in pending)
				{
					if (op.frames < 3) op.progress = Math.Min(0.9f, ++op.frames * 0.3f);
					else if (op.allowSceneActivation)
					{
						loads.Remove(op);
						Load(op.level, op.additive);
						op.progress = 1f;
						op.isDone = true;
					}
				}
				pending = loads.Where(op => op.frames == 3 && !pending.Contains(op)).ToArray();
			}
		}

		static void Load(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray())
					Engine.DestroyNow(go);
				loadedLevel = index;
				loadedLevelName = levels[index];
			}
			if (builders.TryGetValue(levels[index], out Action build)) build();
			if (additive) return;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				if (b.isActiveAndEnabled) Engine.Call(b, "OnLevelWasLoaded", index);
		}

		internal static void Reset()
		{
			levels.Clear();
			builders.Clear();
			loads.Clear();
			loadedLevel = 0;
			loadedLevelName = "";
			isEditor = quitRequested = false;
			targetFrameRate = -1;
		}
	}
}
