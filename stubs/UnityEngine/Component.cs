// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, and one that can be
// enabled, with OnEnable and OnDisable sent as the engine does.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } }

		public Transform transform { get { return gameObjectField.transform; } }

		public override string name
		{
			get { return gameObjectField.name; }
			set { gameObjectField.name = value; }
		}

		public string tag
		{
			get { return gameObjectField.tag; }
			// Any string is stored here, whereas Unity throws for a tag that is not defined in its
			// tag list.
			set { gameObjectField.tag = value; }
		}

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }

		public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }

		public Component[] GetComponents(Type type) { return gameObjectField.GetComponents(type); }

		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentInChildren<T>(includeInactive); }

		public Component GetComponentInChildren(Type type) { return gameObjectField.GetComponentInChildren(type); }

		public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObjectField.GetComponentsInChildren(type, includeInactive); }

		public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObjectField.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectField.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectField.BroadcastMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObjectField.SendMessageUpwards(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (awoken && !destroyed && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return enabledField && !destroyed && gameObject.activeInHierarchy; } }
	}
}
