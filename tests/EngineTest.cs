using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and a cleared engine.</summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest() { Host.Reset(); }

	public void Dispose() { Host.Reset(); }

	/// <summary>A new active object holding the script, awake as the engine leaves it.</summary>
	protected static T Create<T>(string name = null, Transform parent = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>The script added to an inactive object and set up before Awake and OnEnable run.</summary>
	protected static T Make<T>(Action<T> setUp, string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		T script = go.AddComponent<T>();
		setUp(script);
		go.SetActive(true);
		return script;
	}

	/// <summary>A trigger that shows a hidden object of its own; On tells whether it is shown.</summary>
	protected static OnTriggerInteraction Trig()
	{
		var shown = new GameObject("Shown");
		shown.SetActive(false);
		OnTriggerInteraction trigger = Create<OnTriggerInteraction>();
		trigger.activate = new UnityEngine.Object[] { shown };
		return trigger;
	}

	protected static bool On(OnTriggerInteraction trigger) { return ((GameObject)trigger.activate[0]).activeSelf; }

	protected static void Click(Component button) { button.SendMessage("OnClick"); }
}
