// Stand-in for the HUD Text add-on of NGUI: floating texts added with a colour stay for their
// time (plus the length of the alpha curve) and are then removed; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public string text;
		public Color color;
		public float removeAt;
	}

	public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
	public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
	public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));
	public readonly List<Entry> entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		float fade = alphaCurve.length > 0 ? alphaCurve.keys[alphaCurve.length - 1].time : 0f;
		entries.Add(new Entry { text = obj.ToString(), color = c, removeAt = Time.time + stayDuration + fade });
	}

	void Update() { entries.RemoveAll(e => e.removeAt <= Time.time); }
}

/// <summary>The root object under which HUD texts are placed.</summary>
public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}
