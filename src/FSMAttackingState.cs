using UnityEngine;

public class FSMAttackingStateInput : MonoBehaviour {
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class FSMAttackingState : FSMState {

    /// <summary>
    /// The base stateID identifies this state to the state machine.
    /// </summary>
    public FSMAttackingState() { stateID = StateID.Attacking; }

    public override void Reason(GameObject player, GameObject npc){
	}

	//act on player position vector
    //performs the rotation and movement on the npc as well
	public override void Act(GameObject player, GameObject npc){
		Vector3 npcVelocity = npc.GetComponent<Rigidbody>().velocity;

        //Get direction vector
        Vector3 direction = player.transform.position - npc.transform.position;
        //Rotate npc
        npc.transform.rotation = Quaternion.Slerp(npc.transform.rotation, Quaternion.LookRotation(direction), 5f * Time.deltaTime);
        // Keeps only yaw, so the npc stays upright when the player is above or below it.
        npc.transform.eulerAngles = new Vector3(0.0f, npc.transform.eulerAngles.y, 0.0f);
        //Get velocity vector
        npcVelocity = direction.normalized * 10f;
        // Replaces the whole velocity, including the vertical part, every frame.
        npc.GetComponent<Rigidbody>().velocity = npcVelocity;
    }	
}
