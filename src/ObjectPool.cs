using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive instances of one prefab. PooledObject.GetPooledInstance asks it for an instance
/// and ReturnToPool gives the instance back.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	private PooledObject prefab;
	private int maxCount;
	private List<PooledObject> availableObjects = new List<PooledObject>();

	/// <summary>
	/// Makes a new pool object for the prefab. A maxCount of 0 keeps every returned instance.
	/// </summary>
	public static ObjectPool GetPool(PooledObject prefab, int maxCount)
	{
		GameObject obj = new GameObject(prefab.name + " Pool");
		ObjectPool pool = obj.AddComponent<ObjectPool>();
		pool.prefab = prefab;
		pool.maxCount = maxCount;
		return pool;
	}

	public PooledObject GetObject()
	{
		PooledObject obj;
		int lastAvailableIndex = availableObjects.Count - 1;
		if (lastAvailableIndex >= 0)
		{
			obj = availableObjects[lastAvailableIndex];
			availableObjects.RemoveAt(lastAvailableIndex);
			obj.gameObject.SetActive(true);
		}
		else
		{
			obj = Instantiate<PooledObject>(prefab);
			obj.Pool = this;
		}
		return obj;
	}

	/// <summary>
	/// Once the pool holds maxCount instances, a returned one is destroyed instead.
	/// </summary>
	public void AddObject(PooledObject obj)
	{
		if (maxCount > 0 && availableObjects.Count >= maxCount)
		{
			Destroy(obj.gameObject);
			return;
		}
		obj.gameObject.SetActive(false);
		availableObjects.Add(obj);
	}
}
