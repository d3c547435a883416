using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pools of game objects: a pool's prefab is the one loaded from Resources under the pool name.
/// Despawned objects are kept inactive and handed out again by Spawn.
/// </summary>
public static class PoolManager
{
	private static Dictionary<string, List<GameObject>> despawned = new Dictionary<string, List<GameObject>>();
	private static Dictionary<GameObject, string> poolOfObject = new Dictionary<GameObject, string>();

	// An active instance of the pool's prefab; ArgumentException when no prefab has that name
	public static GameObject Spawn(string poolName)
	{
		List<GameObject> stock;
		if (despawned.TryGetValue(poolName, out stock))
		{
			while (stock.Count > 0)
			{
				GameObject reused = stock[stock.Count - 1];
				stock.RemoveAt(stock.Count - 1);
				if (reused != null)	// objects destroyed with their scene are dropped
				{
					reused.SetActive(true);
					return reused;
				}
				poolOfObject.Remove(reused);
			}
		}

		UnityEngine.Object prefab = Resources.Load(poolName);
		if (prefab == null)
		{
			throw new ArgumentException("No prefab for the pool " + poolName);
		}

		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
		poolOfObject[obj] = poolName;
		return obj;
	}

	// Deactivate the object and keep it for the next Spawn of its pool (twice does nothing more)
	public static void Despawn(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		obj.SetActive(false);

		string poolName;
		if (!poolOfObject.TryGetValue(obj, out poolName))
		{
			return;
		}
		List<GameObject> stock;
		if (!despawned.TryGetValue(poolName, out stock))
		{
			stock = new List<GameObject>();
			despawned[poolName] = stock;
		}
		if (!stock.Contains(obj))
		{
			stock.Add(obj);
		}
	}
}
