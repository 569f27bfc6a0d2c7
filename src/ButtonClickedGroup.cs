using UnityEngine;
/// <summary>
/// Button clicked group.
/// This makes sure only one of the buttons gets clicked.
/// 
/// </summary>
public class ButtonClickedGroup : MonoBehaviour 
{	
	public bool oneClickPerFrameLimit = true;
	public int blockedFrames = 2;
	private bool clickTaken=false;
	
	int _blockedFrames = 0; //internal count
	/// <summary>
	/// Only the first caller wins; later calls get false until LateUpdate clears the flag.
	/// </summary>
	public bool AllowClick ()
	{
		if (!clickTaken)
		{
			_blockedFrames = blockedFrames;
			clickTaken=true;
			return true;
		}
		else
		{
			return false;
		}

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// With blockedFrames 2, a click in frame N counts down through N+1, clears in N+2, so N+3
	/// accepts again.
	/// </summary>
	void LateUpdate()
	{
		if (_blockedFrames <= 0)
			clickTaken = false;
		else
			_blockedFrames--;
	}
}
