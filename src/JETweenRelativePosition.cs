/*
 * Tweens the object's local position in a straight line from rFrom to rTo as the NGUI tweener
 * drives the factor from 0 to 1.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>
[AddComponentMenu("NGUI/Tween/Position")]
public class JETweenRelativePosition : UITweener
{
	public Vector3 instantiatePosition;
	public Vector3 rFrom;
	public Vector3 rTo;
	
	Transform mTrans;
	
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }
	
	protected override void OnUpdate (float factor, bool isFinished)
	{
		 // For example, factor 0.25 from (0,0,0) to (4,0,0) gives (1,0,0).
		 cachedTransform.localPosition = rFrom * (1f - factor) + rTo * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public JETweenRelativePosition Begin (GameObject go, float duration, Vector3 pos)
	{
		JETweenRelativePosition comp = UITweener.Begin<JETweenRelativePosition>(go, duration);
		comp.rFrom = comp.position;
		comp.rTo = pos;

		// A zero or negative duration jumps straight to the end position and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
