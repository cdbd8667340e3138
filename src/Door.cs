/*
 * Base component whose empty virtual Awake subclasses can override.
 */
using UnityEngine;

public class Door:MonoBehaviour{
	protected bool isChild;
	protected virtual void Awake(){
	}
}
