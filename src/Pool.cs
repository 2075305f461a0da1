/*
 * Hands out PoolObject instances by prefab name. spawn reuses a copy that despawn filed under that
 * name, or else instantiates the matching entry in prefabs, then parents, places and activates it.
 * despawn hides the object, moves it under the pool and files it for reuse. PoolObject caches its
 * own transform and GameObject.
 */
using UnityEngine;
using System.Collections.Generic;


public class PoolManager : MonoBehaviour
{
	public PoolManager()
	{
	}

	void
	Start()
	{
	}

	void
	Update()
	{
	}
}

public class PoolObject : MonoBehaviour
{
	//Transform variable
	public Transform					selfTransform;

	public GameObject					selfGameObject;

	public TrafficVehicle				vehicle;

	public FOTobject 					fotObject;
	
	//Assign variables.
	public void							AssignVariables()
	{
		selfTransform					=	transform;
		selfGameObject					=	gameObject;
	}

	void
	Awake()
	{
		// Only unassigned references are filled here, so values set through AssignVariables or in
		// the inspector are kept.
		if (this.selfTransform == null)
			this.selfTransform			=	transform;
		if (this.selfGameObject == null)
			this.selfGameObject			=	gameObject;
	}

	public void
		Shout(string	what)
	{
	}
}

/// <summary>
/// Keeps prefab PoolObjects and reuses their despawned copies, kept under the prefab's name.
/// </summary>
public class Pool : MonoBehaviour
{
	public List<PoolObject> prefabs = new List<PoolObject>();

	/// <summary>
	/// Free copies keyed by prefab name. A key stays once anything was despawned under it, even
	/// when its list is empty.
	/// </summary>
	Dictionary<string, List<PoolObject>> despawned = new Dictionary<string, List<PoolObject>>();

	public PoolObject spawn(string prefabName, Vector3 position, Transform parent, bool local, Vector3 eulerAngles = default(Vector3))
	{
		PoolObject spawned;
		List<PoolObject> free;
		if (despawned.TryGetValue(prefabName, out free) && free.Count > 0)
		{
			// The last copy despawned is the first reused, and taking from the end keeps removal
			// cheap.
			spawned = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}
		else
		{
			PoolObject prefab = prefabs.Find(p => p.name == prefabName);
			if (prefab == null)
			{
				Debug.LogError("Pool " + name + " has no prefab " + prefabName);
				return null;
			}
			// Unity names the copy after the prefab with "(Clone)" appended, and despawn strips
			// that suffix to find the list.
			spawned = Instantiate(prefab);
		}

		// The parent is set before placement, so local values are relative to the new parent.
		spawned.transform.SetParent(parent);
		if (local)
		{
			spawned.transform.localPosition = position;
			spawned.transform.localEulerAngles = eulerAngles;
		}
		else
		{
			spawned.transform.position = position;
			spawned.transform.eulerAngles = eulerAngles;
		}
		spawned.gameObject.SetActive(true);
		return spawned;
	}

	public void despawn(Transform spawned)
	{
		PoolObject pooled = spawned.GetComponent<PoolObject>();
		// Only the suffix is stripped, so an object renamed after spawning lands under a key no
		// prefab name matches.
		string prefabName = spawned.name.Replace("(Clone)", "");
		List<PoolObject> free;
		if (!despawned.TryGetValue(prefabName, out free))
		{
			free = new List<PoolObject>();
			despawned[prefabName] = free;
		}

		spawned.gameObject.SetActive(false);
		spawned.SetParent(transform);
		// This check keeps a double despawn from listing one object twice, which would hand it to
		// two callers.
		if (!free.Contains(pooled))
		{
			free.Add(pooled);
		}
	}
}
