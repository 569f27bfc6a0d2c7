using System.Collections.Generic;
using UnityEngine;

/// <summary>The states of the game's state machines.</summary>
public enum StateID
{
	NullStateID = 0,
	Attacking
}

/// <summary>The transitions between states.</summary>
public enum Transition
{
	NullTransition = 0
}

/// <summary>
/// A state of a state machine: each frame Reason decides on transitions and Act does the
/// state's work, for a player and an npc. A transition leads to the state it is mapped to.
/// </summary>
public abstract class FSMState
{
	protected StateID stateID;
	Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();

	public StateID ID
	{
		get { return stateID; }
	}

	public void AddTransition(Transition transition, StateID state)
	{
		map[transition] = state;
	}

	/// <summary>The state the transition leads to, or NullStateID when it has none.</summary>
	public StateID GetOutputState(Transition transition)
	{
		StateID state;
		return map.TryGetValue(transition, out state) ? state : StateID.NullStateID;
	}

	public abstract void Reason(GameObject player, GameObject npc);
	public abstract void Act(GameObject player, GameObject npc);
}
