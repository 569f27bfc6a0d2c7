/*
 * Drifts the attached light's intensity between the minimum and maximum using Perlin noise over
 * time.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class SoftFlicker : MonoBehaviour {

	private float random;
	public float minIntensity = 0.25f;
	public float maxIntensity = 0.5f;

	void Start() {
		// A random noise row picked at start keeps several lights flickering out of step.
		random = Random.Range(0.0f, 65535.0f);
	}

	void Update() {
		float noise = Mathf.PerlinNoise(random, Time.time);
		this.GetComponent<Light>().intensity = Mathf.Lerp(minIntensity, maxIntensity, noise);
	}
}
