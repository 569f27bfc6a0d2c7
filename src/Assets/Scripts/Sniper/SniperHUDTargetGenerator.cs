using UnityEngine;

namespace Assets.Scripts.Sniper
{
	/// <summary>
	/// Makes a HUD target of each enemy its spawn system spawns, for its owner, up to
	/// totalTargets.
	/// </summary>
	public class SniperHUDTargetGenerator : MonoBehaviour
	{
		public SpawnSystem spawnSystem;
		public SniperHUDTargets owner;
		public int totalTargets = 1;

		int made;
		SpawnSystem connected;

		public bool Done
		{
			get { return made >= totalTargets; }
		}

		/// <summary>Listens to the spawn system (once) and starts counting again.</summary>
		public void ForceConnection()
		{
			made = 0;
			if (connected != spawnSystem)
			{
				if (connected != null)
					connected.OnSpawned -= Spawned;
				spawnSystem.OnSpawned += Spawned;
				connected = spawnSystem;
			}
			if (owner != null)
				owner.AddGenerator(this);
		}

		void Spawned(GameObject enemy)
		{
			if (Done || owner == null)
				return;
			made++;
			SniperHUDTargetObject target = enemy.AddComponent<SniperHUDTargetObject>();
			target.owner = owner;
			owner.AddTarget(target);
		}
	}
}
