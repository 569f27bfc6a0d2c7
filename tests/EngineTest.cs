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
}
