// Stand-in for the Unity engine's player loop: the scene's objects, the messages it sends by name
// (private or public, as the engine does) and the phases of one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Invocation
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal float time;
			internal readonly float repeat;

			internal Invocation(MonoBehaviour owner, string method, float time, float repeat)
			{
				this.owner = owner;
				this.method = method;
				this.time = time;
				this.repeat = repeat;
			}
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		static readonly Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Messages(Type type, string name)
		{
			if (messageCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			return messageCache[(type, name)] = list.ToArray();
		}

		// Calls the message on the component; false when the component has no such message.
		internal static bool Invoke(Component target, string name, object value, bool hasValue, out object result)
		{
			result = null;
			MethodInfo[] methods = Messages(target.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods[0];
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null
				: new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
			try { result = method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		// Sends a message by name; a message that returns an enumerator runs as a coroutine.
		internal static bool Call(Component target, string name, object value)
		{
			bool found = Invoke(target, name, value, value != null, out object result);
			if (result is IEnumerator routine && target is MonoBehaviour b) b.StartCoroutine(routine);
			return found;
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		// The object and its descendants; with activeOnly, children that are themselves inactive are
		// left out with everything below them.
		static IEnumerable<GameObject> Hierarchy(GameObject root, bool activeOnly = false)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray())
				if (!activeOnly || child.gameObject.activeSelf)
					foreach (GameObject go in Hierarchy(child.gameObject, activeOnly)) yield return go;
		}

		// Sends Awake, OnEnable or OnDisable down a hierarchy whose activeInHierarchy just changed.
		internal static void ActiveChanged(GameObject root, bool nowActive)
		{
			foreach (GameObject go in Hierarchy(root, true).ToArray())
			{
				if (go.destroyed) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabledField) Call(b, "OnEnable", null); }
					else
					{
						if (b.awoken && b.enabledField) Call(b, "OnDisable", null);
						if (b is MonoBehaviour m) StopCoroutines(m);
					}
				}
			}
		}

		internal static void Activate(GameObject root)
		{
			if (root.activeInHierarchy) ActiveChanged(root, true);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				GameObject[] all = Hierarchy(go).ToArray();
				bool active = go.activeInHierarchy;
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (active && g.activeInHierarchy && c is Behaviour b && b.awoken && b.enabledField) Call(b, "OnDisable", null);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
						Forget(c);
					}
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null, true);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabledField && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
					Call(b, "OnDestroy", null);
				}
				Forget(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m)
			{
				behaviours.Remove(m);
				StopCoroutines(m);
				invokes.RemoveAll(i => i.owner == (object)m);
			}
		}

		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled) action(b);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && (endOfFrame || c.frame != Time.frameCount) && c.Ready(endOfFrame)) { c.frame = Time.frameCount; c.Advance(); }
			coroutines.RemoveAll(c => c.done);
		}

		// One frame, in the engine's order.
		internal static void Frame()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
			// FixedUpdate runs exactly once per frame here, and physics then steps by the frame's
			// deltaTime, whereas Unity runs FixedUpdate and physics zero or more times per frame
			// on a fixed timestep.
			ForEachBehaviour(b => Call(b, "FixedUpdate", null));
			Physics.Step(Time.deltaTime);
			NavMeshAgent.Step(Time.deltaTime);
			ForEachBehaviour(b => Call(b, "Update", null));
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat >= 0) i.time += Math.Max(i.repeat, 0.0001f); else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method, null);
			}
			RunCoroutines(false);
			Animation.Step(Time.deltaTime);
			ForEachBehaviour(b => Call(b, "LateUpdate", null));
			GUI.BeginFrame();
			// OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
			// which is usually a layout pass and a repaint pass every frame plus one per input
			// event.
			ForEachBehaviour(b => Call(b, "OnGUI", null));
			RunCoroutines(true);
			foreach (var entry in destroyQueue.ToArray())
			{
				if (entry.Value > Time.time) continue;
				destroyQueue.Remove(entry);
				if (!entry.Key.destroyed) DestroyNow(entry.Key);
			}
			Application.EndOfFrame();
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
		}
	}
}
