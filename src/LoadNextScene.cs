/*
 * Keeps one static flag, Retry, which scene reloads do not reset.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour {
	
	public static bool Retry;
}
