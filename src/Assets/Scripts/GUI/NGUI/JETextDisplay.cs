/*
 * Spawns a HUDText from a prefab, either under the scene's HUDRoot with a UIFollowTarget tracking
 * textWorldLocation, or directly under textWorldLocation. The text is created on first access of
 * hudText or in Start, and only once, because a non-null mText skips creation.
 */
using UnityEngine;

namespace Assets.Scripts.GUI.NGUI
{
	public class JETextDisplay : MonoBehaviour
	{
		HUDText mText;

		public GameObject prefab;
		public GameObject textWorldLocation;
		public bool useFollowTarget = true;

		public HUDText hudText
		{
			get
			{
				if (mText == null) Create();
				return mText;
			}
		}

		/// <summary>
		/// Generates a new wayward text.
		/// </summary>

		public void Create ()
		{
			if (mText != null)
				return;

			if (useFollowTarget)
			{
				if (HUDRoot.go == null)
				{
					Debug.LogError("No HUDRoot in the scene for the text to use!");
					// With no HUDRoot the component removes itself and mText stays null, so
					// hudText can return null.
					Destroy(this);
					return;
				}

				var go = NGUITools.AddChild(HUDRoot.go, prefab);
				mText = go.GetComponentInChildren<HUDText>();

				var follow = go.AddComponent<UIFollowTarget>();
				follow.target = textWorldLocation.transform;
				follow.special = mText;

				// The cameras are copied from a UIFollowTarget that must be present on the HUDRoot
				// object.
				UIFollowTarget hud = HUDRoot.go.GetComponent<UIFollowTarget>();
				follow.gameCamera = hud.gameCamera;
				follow.uiCamera = hud.uiCamera;
			}
			else
			{
				var go = NGUITools.AddChild(textWorldLocation, prefab);
				mText = go.GetComponentInChildren<HUDText>();
			}
		}
		void Start()
		{
			Create();
		}
	}
}
