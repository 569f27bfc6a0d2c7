using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.System.Common
{
	/// <summary>
	/// A pool of copies of one prefab. Create hands out a copy that is not in use (one is
	/// instantiated only when all are in use) and, given a life time, takes it back after it by
	/// deactivating it. A copy is in use while it is active; given as the prefab, it means its pool.
	/// </summary>
	public class JERecyclePool : MonoBehaviour
	{
		/// <summary>A part of a pooled copy that is reset each time the copy is reused.</summary>
		public abstract class JEResetableMonoObject : MonoBehaviour
		{
			public virtual void Reset()
			{
			}
		}

		static Dictionary<GameObject, JERecyclePool> pools = new Dictionary<GameObject, JERecyclePool>();

		public GameObject prefab;
		List<GameObject> copies = new List<GameObject>();
		Dictionary<GameObject, float> returnAt = new Dictionary<GameObject, float>();

		static JERecyclePool PoolFor(GameObject prefab)
		{
			JERecyclePool pool;
			if (!pools.TryGetValue(prefab, out pool) || pool == null)
			{
				pool = new GameObject("Pool " + prefab.name).AddComponent<JERecyclePool>();
				pool.prefab = prefab;
				pools[prefab] = pool;
			}
			return pool;
		}

		public static List<JERecyclePool> CreateRecyclePools(List<GameObject> prefabs)
		{
			List<JERecyclePool> created = new List<JERecyclePool>();
			foreach (GameObject prefab in prefabs)
				created.Add(PoolFor(prefab));
			return created;
		}

		public static GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation, float lifeTime = -1.0f)
		{
			return PoolFor(prefab).Create(position, rotation, lifeTime);
		}

		/// <summary>Forgets the pools of the last scene.</summary>
		public static void ClearPools()
		{
			pools.Clear();
		}

		public GameObject Create(Vector3 position, Quaternion rotation, float lifeTime = -1.0f)
		{
			copies.RemoveAll(copy => copy == null);
			GameObject item = copies.Find(copy => !copy.activeSelf);
			if (item == null)
			{
				item = (GameObject)Instantiate(prefab, position, rotation);
				copies.Add(item);
				// A copy's reference to its own prefab points at the copy (as JECoin's model does), so
				// a copy given as the prefab stands for this pool.
				pools[item] = this;
			}
			else
			{
				item.transform.position = position;
				item.transform.rotation = rotation;
				item.SetActive(true);
				foreach (JEResetableMonoObject resetable in item.GetComponentsInChildren<JEResetableMonoObject>(true))
					resetable.Reset();
			}
			returnAt.Remove(item);
			if (lifeTime > 0.0f)
				returnAt[item] = Time.time + lifeTime;
			return item;
		}

		void Update()
		{
			foreach (KeyValuePair<GameObject, float> entry in new List<KeyValuePair<GameObject, float>>(returnAt))
			{
				if (entry.Value > Time.time)
					continue;
				returnAt.Remove(entry.Key);
				if (entry.Key != null)
					entry.Key.SetActive(false);
			}
		}
	}
}
