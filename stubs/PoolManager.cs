// Stand-in for the PoolManager plug-in (PathologicalGames): named pools that reuse despawned
// instances of a prefab before they make new ones.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				if(!pools.ContainsKey(poolName))
				{
					pools[poolName] = new SpawnPool();
				}
				return pools[poolName];
			}
		}
	}

	public class SpawnPool
	{
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> despawned = new List<Transform>();

		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab.transform, pos, rot);
		}

		/// <summary>
		/// Reuses a despawned instance of the prefab, else makes one; places it and makes it active.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			despawned.RemoveAll(t => t == null);
			Transform instance = despawned.Find(t => prefabOf[t] == prefab);
			if(instance == null)
			{
				instance = ((GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, pos, rot)).transform;
				prefabOf[instance] = prefab;
			}
			else
			{
				despawned.Remove(instance);
				Console.WriteLine("spawned " + instance.gameObject.name);
			}
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
			Console.WriteLine("despawned " + instance.gameObject.name);
		}
	}
}
