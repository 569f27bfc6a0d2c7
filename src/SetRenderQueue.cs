using UnityEngine;

/// <summary>
/// Allows you to override the render queue of the material, should you need to.
/// </summary>

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 4000;

	Material mMat;

	void Start ()
	{
		Renderer ren = GetComponent<Renderer>();

		if (ren == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if (ps != null) ren = ps.GetComponent<Renderer>();
		}

		if (ren != null)
		{
			// The shared material is copied so the queue change affects only this renderer;
			// OnDestroy frees the copy.
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}

	void OnDestroy()
	{
		if (mMat != null) Destroy(mMat);
	}
}
