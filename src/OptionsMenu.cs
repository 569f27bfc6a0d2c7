/*
 * Draws an IMGUI box with one button per scene in the build; button i loads level index i.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

	void OnGUI(){
		// The box grows 30 pixels per level, so three levels give a height of 140.
		GUI.Box(new Rect(10,10,200,50 + Application.levelCount * 30), "Level Loading Menu");
		for(int i = 0; i < Application.levelCount; i++){
			if(GUI.Button(new Rect(20,40 + i * 30,80,20), "Level "+(i+1))){
				Application.LoadLevel(i);
			}
		}
	}
}
