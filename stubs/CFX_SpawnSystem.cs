// Stand-in for Cartoon FX's CFX_SpawnSystem: a pool of instances per prefab.
using System.Collections.Generic;
using UnityEngine;

public static class CFX_SpawnSystem
{
	private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject GetNextObject(GameObject sourceObj, bool activate = true)
	{
		if (!pools.TryGetValue(sourceObj, out List<GameObject> pool))
		{
			pools[sourceObj] = pool = new List<GameObject>();
		}
		GameObject go = pool.Find(o => o != null && !o.activeSelf);
		if (go == null)
		{
			go = (GameObject)Object.Instantiate(sourceObj);
			pool.Add(go);
		}
		go.SetActive(activate);
		return go;
	}
}
