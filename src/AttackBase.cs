using UnityEngine;

/// <summary>
/// An attacker; its animations are clips with how long each plays.
/// </summary>
public class AttackBase : MonoBehaviour
{
	[System.Serializable]
	public class AnimationClipTime
	{
		public AnimationClip clip;
		public float time = 1.0f;
	}
}
