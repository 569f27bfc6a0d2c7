using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object of the scene that the game's systems reach by name: each registers itself in
/// receivers when it wakes.
/// </summary>
public class JESystemTriggerReceiver : MonoBehaviour
{
	public static Dictionary<string, JESystemTriggerReceiver> receivers = new Dictionary<string, JESystemTriggerReceiver>();

	void Awake()
	{
		receivers[gameObject.name] = this;
	}
}
