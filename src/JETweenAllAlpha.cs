/*
 * Fades a UIPanel's alpha, or every UIWidget below the object (inactive ones included) when there
 * is no panel.
 */
using UnityEngine;
using Assets.Scripts.GUI.NGUI;

/// <summary>
/// Tween the object's alpha.
/// </summary>
[AddComponentMenu("NGUI/JEExtensions/Tween/AlphaALL")]
public class JETweenAllAlpha : UITweener
{
	float cAlpha = 1;
	Transform mTrans;
	UIWidget[] mWidgets;
	UIPanel mPanel = null;
	
	public float from = 1.0f;
	public float to = 1.0f;
	
	/// <summary>
	/// Without a panel, the getter returns the last value set, because the widgets may each hold
	/// different alphas.
	/// </summary>
	public float alpha { get { return mPanel != null? mPanel.alpha: cAlpha; } set { cAlpha=value; if(mWidgets!=null) { for (int i = 0; i < mWidgets.Length; i++) if(mWidgets[i]!=null) mWidgets[i].alpha = value; } if (mPanel != null) mPanel.alpha = value; } }

	void Awake () 
	{
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) mWidgets = GetComponentsInChildren<UIWidget>(true);
	}

	/// <summary>
	/// Tween function.
	/// </summary>

	override protected void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public JETweenAllAlpha Begin (GameObject go, float duration, float alpha)
	{
		// Starting from the current alpha lets a fade begin smoothly partway through an earlier
		// one.
		JETweenAllAlpha comp = UITweener.Begin<JETweenAllAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		// A duration of zero or less jumps straight to the end value and stops the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
