/*
 * Moves a spawned object forward every frame and turns it to face its target. It destroys itself
 * after travelling its range, on touching a collider with the set tag, or when it has no target.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	
	public float speed = 10.0f;
	public float range = 100.0f;
	private float _distance = 0.0f;
	public GameObject explosion = null;
	public string triggerOnTag = "Enemy";
	public Transform myTarget;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		var distanceDelta = Time.deltaTime * speed;
		transform.Translate(Vector3.forward * distanceDelta);
	
		_distance += distanceDelta;
		if (_distance > range)
		{
			Destroy(gameObject);
		}
		if (myTarget)
		{
			transform.LookAt(myTarget);
		} else {
			// A missing or destroyed target makes the missile explode in that frame, so one
			// spawned without a target blows up at once.
			Explode();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == triggerOnTag)
		{
		Debug.Log("Missile hit" + triggerOnTag);
			Explode();
		}
	}
	
	void Explode()
	{
		if (explosion)
			Instantiate(explosion, transform.position, Quaternion.identity);		
		Destroy(gameObject);
	}
}
