/*
 * Returns an object to its pool after an optional delay, or destroys it when it has no pool. It
 * also lets a prefab hand out instances from a pool it fetches once and caches.
 */
using System;
using System.Collections;
using UnityEngine;

public class PooledObject : MonoBehaviour
{
	[NonSerialized] private ObjectPool _poolInstanceForPrefab;

	public ObjectPool Pool { get; set; }

	public void ReturnToPool(float time)
	{
		StartCoroutine(Return(time));
	}
	public void ReturnToPool()
	{
		StartCoroutine(Return());
	}

	private IEnumerator Return(float time = 0)
	{
		yield return new WaitForSeconds(time);

		if (Pool)
		{
			Pool.AddObject(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public T GetPooledInstance<T>(int maxCount = 0) where T : PooledObject
	{
		// The pool is fetched only on the first call, so later maxCount values are ignored.
		if (!_poolInstanceForPrefab)
		{
			_poolInstanceForPrefab = ObjectPool.GetPool(this, maxCount);
		}

		return (T) _poolInstanceForPrefab.GetObject();
	}
}
