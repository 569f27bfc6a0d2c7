using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the queued notification messages on its label one after another, each for showTime
/// seconds.
/// </summary>
public class JEGUINotificationMessage : MonoBehaviour
{
	public static Queue<string> messageQueue = new Queue<string>();

	public UILabel label;
	public float showTime = 3.0f;
	float shownFor;

	void Update()
	{
		shownFor -= Time.deltaTime;
		if (shownFor > 0.0f)
			return;
		label.enabled = messageQueue.Count > 0;
		if (messageQueue.Count == 0)
			return;
		label.text = messageQueue.Dequeue();
		shownFor = showTime;
	}
}
