/*
 * Finds its renderer on Awake, preferring a MeshRenderer and falling back to a
 * SkinnedMeshRenderer, which overwrites any value assigned beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

public class JERandomMaterialChild : MonoBehaviour {

	public Renderer renderer;
	public List<Material> materialsForRenderer = new List<Material>();
	// Use this for initialization
	void Awake () {
		renderer = gameObject.GetComponent<MeshRenderer> ();
		if(renderer == null) {
			renderer = gameObject.GetComponent<SkinnedMeshRenderer>();
		}
	}

}
