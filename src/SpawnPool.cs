/*
 * Pool of models loaded from "Prefabs/Model/". prefabOf records every instance ever made with its
 * prefab name, and spawned lists those in use. Spawn reuses a free instance of the same name
 * before making a new one. Despawn hides an instance and frees it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool
{
	private List<Transform> spawned = new List<Transform>();
	private Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();

	public Transform Spawn(string prefabName)
	{
		foreach (KeyValuePair<Transform, string> kv in prefabOf)
		{
			// An entry whose object was destroyed tests false and is skipped, so a new instance
			// replaces it.
			if (kv.Value == prefabName && kv.Key && !spawned.Contains(kv.Key))
			{
				kv.Key.gameObject.SetActive(true);
				spawned.Add(kv.Key);
				return kv.Key;
			}
		}
		Transform instance = (Object.Instantiate(Resources.Load("Prefabs/Model/" + prefabName)) as GameObject).transform;
		prefabOf.Add(instance, prefabName);
		spawned.Add(instance);
		return instance;
	}

	public void Despawn(Transform instance)
	{
		// Despawning an instance that is not in use, or despawning it twice, does nothing.
		if (spawned.Remove(instance))
			instance.gameObject.SetActive(false);
	}

	public bool IsSpawned(Transform instance)
	{
		return spawned.Contains(instance);
	}
}
