using UnityEngine;

public class SniperStatistics : MonoBehaviour {
	
	UILabel highscore;
	public GameObject highscoreLabel;
	
	// Use this for initialization
	void Start () {
		// Throws if highscoreLabel is unassigned; the label must carry a UILabel or highscore
		// stays null.
		highscore = highscoreLabel.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
