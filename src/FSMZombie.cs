using UnityEngine;


public class FSMZombie : MonoBehaviour, IFSMSystem {

	// State Machine Object
    public GameObject zombie;
    private FSMSystem fsm;

	//Control transitions to other states and performs transtions
	public void SetTransition(Transition t) { fsm.PerformTransition(t); }
	/// <summary>
	/// Has no body, so calling it changes nothing.
	/// </summary>
	public void TransitionBack() {
	}
	// Use this for initialization
	void Start () { MakeFSM(); }
	// Update is called once per frame
	void Update () {
		// Reason runs before Act, so a transition made in Reason applies to this same frame's Act.
		fsm.CurrentState.Reason(zombie, gameObject);
		fsm.CurrentState.Act(zombie,gameObject);
	}

    //make State Machine
	private void MakeFSM()
    {
        fsm = new FSMSystem();
        fsm.AddState(new FSMAttackingState());
    }

}
