using UnityEngine;

public class plane : MonoBehaviour {
	
	/// <summary>
	/// The camera object that carries ThirdCameraCtrl.
	/// </summary>
	public GameObject ThirdCamera;
	
	public bool isRun = true;
	
	public void Stop()
	{
		isRun = false;
	}
	
	public void Run()
	{
		isRun = true;
	}
}
