// Stand-ins for NGUI's tweens: UITweener advances its factor over its duration with (scaled) time
// once enabled and samples OnUpdate; TweenAlpha fades a widget or panel, TweenPosition moves the
// object's local position.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool started;
	float startTime;
	float factor;
	float amount = 1000f;
	float amountDuration;

	/// <summary>The factor's change per second: 1/duration, negative while playing backwards.</summary>
	public float amountPerDelta
	{
		get
		{
			if (amountDuration != duration)
			{
				amountDuration = duration;
				amount = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(amount);
			}
			return amount;
		}
	}

	public float tweenFactor
	{
		get { return factor; }
		set { factor = Mathf.Clamp01(value); }
	}

	void Start() { Update(); }

	void Update()
	{
		if (!started)
		{
			started = true;
			startTime = Time.time + delay;
		}
		if (Time.time < startTime) return;
		factor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop && factor > 1f) factor -= Mathf.Floor(factor);
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 1f - (factor - Mathf.Floor(factor)) : -factor - Mathf.Floor(-factor);
			amount = -amount;
		}
		if (style == Style.Once && (duration == 0f || factor > 1f || factor < 0f))
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(factor, false);
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	/// <summary>Back to the start (the end when playing backwards), waiting for its delay again.</summary>
	public void ResetToBeginning()
	{
		started = false;
		factor = amountPerDelta < 0f ? 1f : 0f;
		Sample(factor, false);
	}

	public void Reset() { ResetToBeginning(); }

	/// <summary>Carries on from the current factor without waiting for the delay again.</summary>
	public void DisableStart()
	{
		started = true;
		startTime = Time.time;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.started = false;
		comp.duration = duration;
		comp.factor = 0f;
		comp.amount = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			UIPanel panel = GetComponent<UIPanel>();
			return widget != null ? widget.alpha : panel != null ? panel.alpha : 1f;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			UIPanel panel = GetComponent<UIPanel>();
			if (widget != null) widget.alpha = value;
			else if (panel != null) panel.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }
}
