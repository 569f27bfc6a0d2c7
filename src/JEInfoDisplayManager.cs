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
	
	public static void Register(JEInfoDisplayMessage message)
	{
		List<JEInfoDisplayMessage> container;
		if(!dictmessagesInQueue.TryGetValue(message.system.ToString(), out container))
		{
			//we could not find the container. Create a new one
			container = new List<JEInfoDisplayMessage>();
			dictmessagesInQueue.Add(message.system.ToString(), container);
		}
		if(!container.Contains(message))
		{
			//if we dont already contain it..
			container.Add(message);
		}
		
		// Only the message that becomes the head of an empty queue displays here; later ones wait
		// for DeRegister.
		if(container.Count == 1)
		{
			message.Display();			
		}

	}
	
	public static void DeRegister(JEInfoDisplayMessage message)
	{
		List<JEInfoDisplayMessage> container;
		//Container has been deleted..
		if(!dictmessagesInQueue.TryGetValue(message.system.ToString(), out container))
		{
			return;
		}
		
		if(container.Count > 1)
		{
			//Remove it, but only if we are not showing it..
			if(container[0] == message)
			{
				container.Remove(message);
				container[0].Display();
			}
			else
				container.Remove(message);
		}
		else
		{
			//below or eq. to 1, just remove it..
			container.Remove(message);
		}

	}
	void Start()
	{
		// Start replaces the whole dictionary, so queues registered before this runs are dropped.
		dictmessagesInQueue = new Dictionary<string, List<JEInfoDisplayMessage>>();
	}
}
