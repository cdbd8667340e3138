/*
 * Pools prefab copies in queues keyed by the prefab's instance ID. CreatePool fills a queue with
 * inactive instances. ReuseObject cycles them round-robin, then activates and moves the chosen
 * one. It does nothing for a prefab with no pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class poolmanager : MonoBehaviour {
	
	private Dictionary<int, Queue<GameObject>> poolDictionary = new Dictionary<int, Queue<GameObject>>();
	private static poolmanager _instance;
	public static poolmanager instance{
		get{
			if(_instance == null)
				_instance = GameObject.FindObjectOfType<poolmanager>();
			
			return _instance;
		}
	}
	
	public void CreatePool(GameObject prefab, int poolSize){
		int poolKey = prefab.GetInstanceID ();
		
		// A later CreatePool call for the same prefab is ignored, even if it asks for a larger
		// size.
		if (!poolDictionary.ContainsKey(poolKey)) {
			poolDictionary.Add(poolKey, new Queue<GameObject>());
			
			for(int i = 0; i < poolSize; i++){
				GameObject newObject = Instantiate (prefab) as GameObject;
				newObject.SetActive (false);
				poolDictionary[poolKey].Enqueue (newObject);
				
			}
		}
	}
	
	public void ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation){
		int poolKey = prefab.GetInstanceID ();
		
		if (poolDictionary.ContainsKey(poolKey)) {
			// Taking from the front and re-enqueueing recycles the oldest object even if it is
			// still active. With three objects, the fourth call reuses the first. A pool created
			// with size 0 makes Dequeue throw.
			GameObject objectToReuse = poolDictionary[poolKey].Dequeue();
			poolDictionary[poolKey].Enqueue(objectToReuse);
			
			objectToReuse.SetActive(true);
			objectToReuse.transform.position = position;
			objectToReuse.transform.rotation = rotation;
		}
	}
}
