/// <summary>
/// What drives a state machine from outside: a transition, and going back.
/// </summary>
public interface IFSMSystem
{
	void SetTransition(Transition t);
	void TransitionBack();
}
