/*
 * Plays a melee weapon's animation clips in response to trigger events from the base weapon
 * trigger class. Press starts the charging clip; an unfired release lets Update play the release
 * clip, and a finished reload plays the ready clip. Update then blends to idle the frame after
 * either clip starts.
 */
using UnityEngine;
using System.Xml.Serialization;

public class JEWeaponMeleeTriggers : SniperWeapon.AWeaponTrigger
{
		public AnimationClip weaponReady;
		public AnimationClip weaponCharging;
		public AnimationClip weaponChargingIdle;
		public AnimationClip weaponReleaseCharging;
		public AnimationClip idle;
		public AnimationClip fire;
		public Vector2 addVelocityVector = new Vector2 (-10, -5);
		
		public float idleClipBlendTime = 0.5f;
	
		/// <summary>
		/// weaponFired is set by WeaponFired and cleared only by WeaponReloadEnded, so after a shot
		/// no release clip plays until a reload ends.
		/// </summary>
		private bool actionPerformed = false, weaponFired = false;
		private bool fireButtonPressed, fireButtonWasPressed = false;
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
			
				// For example, press then release without firing: this frame plays the release
				// clip, and next frame takes the else branch to idle.
				if (actionPerformed || (!weaponFired && !fireButtonPressed && fireButtonWasPressed)) {
						if (fireButtonWasPressed) {
								GetComponent<Animation> ().CrossFade (weaponReleaseCharging.name, 0);
								fireButtonWasPressed = false;
								actionPerformed = true;
						} else {
								actionPerformed = false;
								if (idle != null)
										GetComponent<Animation> ().CrossFade (idle.name, idleClipBlendTime);
						}
				}
		}
		
		public override void WeaponFired ()
		{
				if (fire != null)
						GetComponent<Animation> ().CrossFade (fire.name, 0f);
				
		
				// Recoil takes y before x; the default vector passes -5, then -10.
				SniperMouse.Recoil (addVelocityVector.y, addVelocityVector.x);
		
				weaponFired = true;
		}
		
		public override void WeaponReloadEnded ()
		{
				if (weaponReady != null) {
						weaponFired = false;
						fireButtonWasPressed = false;
						actionPerformed = true;
			
						GetComponent<Animation> ().CrossFade (weaponReady.name, 0f);
				}
		}
		
		public override void WeaponReloadStarted ()
		{ 
				actionPerformed = false;
		}
		
		public override void FireButtonPressed ()
		{
				if (!fireButtonPressed) {
						fireButtonWasPressed = false;
						fireButtonPressed = true;
			
						GetComponent<Animation> ().CrossFade (weaponCharging.name, 0f);
				}
		}
		
		public override void FireButtonReleased ()
		{
				// Only a release that follows a press queues the release clip.
				if (fireButtonPressed) {
						fireButtonWasPressed = true;
				}
				fireButtonPressed = false;
		}
		
		public override void WeaponActive (){ }
		public override void WeaponInActive (){ }
	
		public class MeleeAttackGroup{ }
}
