/*
 * Keeps zombie counts shared across scripts; maxAlive is copied from the inspector field on enable
 * and start.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {

	public static int maxAlive = 0;

	private static int _aliveZombies;
	public static int aliveZombies {
		get { return _aliveZombies; }
		// Negative values are logged and stored as zero, so setting -1 leaves 0.
		set { 
			_aliveZombies = value;
			if(_aliveZombies < 0) {
				Debug.LogError("There are now less that zero zombies alive! This is an issue!");
				_aliveZombies = 0;
			}
		}
	}

	public int maxAliveGlobally;

	void OnEnable() {
		aliveZombies = 0;
		maxAlive = maxAliveGlobally;
	}

	void Start() {
		maxAlive = maxAliveGlobally;
	}
}
