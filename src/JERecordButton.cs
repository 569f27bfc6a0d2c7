/*
 * Records the onClick actions through JEGUIButtonManager.Step, stepping Back first when
 * OnlyBackIfLastRecorded is set.
 */
using UnityEngine;

public class JERecordButton : ButtonClicked
{
	public bool OnlyBackIfLastRecorded;
    public override bool OnFullClick()
	{
		// If onClick is already the last recorded entry, the button only steps back and records
		// nothing.
		if(OnlyBackIfLastRecorded && JEGUIButtonManager.Last(onClick))
		{
			JEGUIButtonManager.Back();
			return false;
		}

		if(OnlyBackIfLastRecorded)
		{
			JEGUIButtonManager.Back();
		}
		Debug.Log("RecordedClickActions");
        JEGUIButtonManager.Step(onClick, true);
		if(onClick == null)
			throw new UnityException("Do not use recordbutton if there are no actions");
        return false;
	}
}
