/*
 * While Initiated is set, any collision with an object whose name before the first underscore
 * isn't "StuntBox" sets Failed.
 */
using UnityEngine;

public class Stunt : MonoBehaviour {
	[HideInInspector]
	public bool Failed;
	[HideInInspector]
	public bool Initiated;
	private void OnCollisionEnter (Collision col) {
		if (col.gameObject.name.Split('_')[0] != "StuntBox" && Initiated)
		{
			Failed = true;
		}
	}
}
