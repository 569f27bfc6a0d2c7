/*
 * Tracks one damage-over-time effect that is used as a template. ActivateGraphics adds a fresh
 * copy of it to a HealthBase's damageOverTime list, and the copy's creator field points back to
 * the template so the same template is not added twice. It also fires matching trigger
 * interactions and material states on the target. Each Damage call advances the copy's timers by
 * the frame time and returns damage only when a tick interval has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Base;

namespace Assets.Scripts.Health
{
	public class JEDamageOverTime
	{
		public Globals.AffectingAction action;

		public JEMaterialManager.MaterialType[] affectedMaterials;

		public float TotalTime;

		public float TotalDamage;

		public float TickDamage;

		public bool Completed;

		/// <summary>
		/// Elapsed time since the effect started; once it reaches TotalTime the effect is marked
		/// Completed.
		/// </summary>
		public float ctTime;

		/// <summary>
		/// Time since the last tick; it is reset to zero on each tick.
		/// </summary>
		public float cDTime;

		/// <summary>
		/// Template this instance was copied from; it is null on templates themselves.
		/// </summary>
		public JEDamageOverTime creator;

		public JEDamageOverTime (Globals.AffectingAction act, JEMaterialManager.MaterialType[] affectedmaterials, float totaltime, float totaldamage, float tickdamage)
		{
			this.action = act;
			this.TotalTime = totaltime;
			this.TotalDamage = totaldamage;
			this.TickDamage = tickdamage;
			this.affectedMaterials = affectedmaterials;
		}

		public JEDamageOverTime Copy ()
		{
			JEDamageOverTime copy = new JEDamageOverTime (this.action, this.affectedMaterials, this.TotalTime, this.TotalDamage, this.TickDamage);
			copy.Completed = false;
			copy.ctTime = 0f;
			copy.cDTime = 0f;
			copy.creator = this;
			return copy;
		}

		public void Reset ()
		{
			this.ctTime = 0f;
			this.cDTime = 0f;
			this.Completed = false;
		}

		public void ActivateGraphics (HealthBase health, GameObject target)
		{
			// Looks for an existing copy by its creator, so repeated activation of the same
			// template keeps one entry in the list.
			if (health.damageOverTime.Find (r => r.creator == this) == null) {
				health.damageOverTime.Add (this.Copy ());
			}
			// Searches from the top parent so that triggers anywhere in the object's hierarchy are
			// found.
			target = Globals.GetTopParent (target);
			List<OnTriggerInteraction> triggers = new List<OnTriggerInteraction> ();
			triggers.AddRange (target.GetComponentsInChildren<OnTriggerInteraction> (false));
			for (int i = 0; i < triggers.Count; i++) {
				if (triggers [i].actionTrigger.Contains (this.action)) {
					triggers [i].OnTrigger (false);
				}
			}
			JEMaterial material = Globals.GetMaterial(target);
			if (material != null && Globals.AffectedMaterial (this.affectedMaterials, material.material)) {
				material.SetState (this.action, true);
			}
		}

		public float Damage (float deltaTime)
		{
			if (this.Completed) {
				return 0f;
			}
			this.ctTime += deltaTime;
			this.cDTime += deltaTime;
			// Completed is set before the tick check, so the call that reaches TotalTime can still
			// return one last tick.
			if (this.ctTime >= this.TotalTime) {
				this.Completed = true;
			}
			if (this.cDTime > this.TickDamage) {
				this.cDTime = 0f;
				// Each tick pays the share of TotalDamage for one interval; for example,
				// TotalDamage 10, TotalTime 5 and TickDamage 1 give 2 per tick.
				return this.TotalDamage * (this.TickDamage / this.TotalTime);
			}
			return 0f;
		}
	}
}
