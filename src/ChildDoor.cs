/*
 * Door subclass whose Awake only sets isChild, without calling Door's Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChildDoor:Door{
	protected override void Awake(){
		isChild=true;
	}
}
