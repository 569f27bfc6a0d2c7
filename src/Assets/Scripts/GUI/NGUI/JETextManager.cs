/*
 * Keeps the most recently awakened manager in a static field, cleared on destroy, and collects
 * JETextDisplay participants registered through AddParticipant.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.GUI.NGUI
{
	public class JETextManager : MonoBehaviour {

		public static JETextManager instance;

		List<JETextDisplay> mParticipants = new List<JETextDisplay>();
		public string[] chatMessages;
		public LookAtTarget cameraLookAt;
		int mCurrentChatter;
		int mCurrentMessage;
		bool mDisplay;

		void Awake () { instance = this; }
		void OnDestroy () { instance = null; }

		public void AddParticipant(JETextDisplay participant)
		{
			// No duplicate check is made, so one display added twice appears twice.
			mParticipants.Add(participant);
		}

		// Update is called once per frame
		void Update () {
		}
	}
}
