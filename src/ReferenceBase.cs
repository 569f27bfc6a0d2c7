/*
 * Looks up the action and health components on two assigned holder objects in Start. Both
 * properties return null until Start has run.
 */
using UnityEngine;

public class ReferenceBase : MonoBehaviour {

	private ActionBase _actions;
	private HealthBase _health;

	public GameObject actionHolder;
	public GameObject healthHolder;

	public ActionBase Actions {
		get {
			return this._actions;
		}
	}

	public HealthBase Health {
		get {
			return this._health;
		}
	}

	private void Start() {
		this._actions = this.actionHolder.GetComponent<ActionBase>();
		this._health = this.healthHolder.GetComponent<HealthBase>();
	}
}
