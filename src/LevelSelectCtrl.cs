using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour {
	
	/// <summary>
	/// The page level select opens on.
	/// </summary>
	public static int firstpage;
}
