using UnityEngine;
using System.Collections.Generic;

public class JEInfoDisplayManager : MonoBehaviour {
	/// <summary>
	/// One queue per system, keyed by the enum name; the first entry of a queue is the message
	/// currently shown.
	/// </summary>
	private  static Dictionary<string,List<JEInfoDisplayMessage> > dictmessagesInQueue= new Dictionary<string, List<JEInfoDisplayMessage>>();
	
	public float timeout = 15;
	
	public enum TypeOfSystem{
		InformationMessage, //Highscore etc..
		HighScore //Dont allow information messages..
	}
	
	public static void Register(JEInfoDisplayMessage register)
	{
		List<JEInfoDisplayMessage> container;
		if(!dictmessagesInQueue.TryGetValue(register.system.ToString(), out container))
		{
			//we could not find the container. Create a new one
			container = new List<JEInfoDisplayMessage>();
			dictmessagesInQueue.Add(register.system.ToString(), container);
		}
		if(!container.Contains(register))
		{
			//if we dont already contain it..
			container.Add(register);
		}
		
		// Only the message that becomes the head of an empty queue displays here; later ones wait
		// for DeRegister.
		if(container.Count == 1)
		{
			register.Display();			
		}

	}
	
	public static void DeRegister(JEInfoDisplayMessage register)
	{
		List<JEInfoDisplayMessage> container;
		//Container has been deleted..
		if(!dictmessagesInQueue.TryGetValue(register.system.ToString(), out container))
		{
			return;
		}
		
		if(container.Count > 1)
		{
			//Remove it, but only if we are not showing it..
			if(container[0] == register)
			{
				container.Remove(register);
				container[0].Display();
			}
			else
				container.Remove(register);
		}
		else
		{
			//below or eq. to 1, just remove it..
			container.Remove(register);
		}

	}
	void Start()
	{
		// Start replaces the whole dictionary, so queues registered before this runs are dropped.
		dictmessagesInQueue = new Dictionary<string, List<JEInfoDisplayMessage>>();
	}
}
