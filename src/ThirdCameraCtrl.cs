using UnityEngine;

public class ThirdCameraCtrl : MonoBehaviour {
	
	/// <summary>
	/// True in the cockpit view, false in the chase view.
	/// </summary>
	public bool isfrist;
	
	public void ChangeFirst()
	{
		isfrist = true;
	}
	
	public void ChangeThird()
	{
		isfrist = false;
	}
}
