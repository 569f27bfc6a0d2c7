using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state machine: the first state added is the current one, and a transition mapped by the
/// current state makes the state it leads to current.
/// </summary>
public class FSMSystem
{
	List<FSMState> states = new List<FSMState>();
	FSMState currentState;

	public FSMState CurrentState
	{
		get { return currentState; }
	}

	public void AddState(FSMState state)
	{
		states.Add(state);
		if (currentState == null)
			currentState = state;
	}

	public void PerformTransition(Transition transition)
	{
		StateID next = currentState.GetOutputState(transition);
		FSMState found = states.Find(s => s.ID == next);
		if (found == null)
		{
			Debug.LogError("FSM: no state for transition " + transition + " from " + currentState.ID);
			return;
		}
		currentState = found;
	}
}
