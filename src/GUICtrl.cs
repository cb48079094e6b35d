/*
 * Connects the game buttons to the plane, its camera and the menu panels. Start caches the plane
 * found by the name "GamePlane", and the methods below use that cached plane, so they can't run
 * before Start. ChangeView switches the camera mode and moves the arrow and cabin with it. Pause
 * toggles GameData.isStop together with the plane and the pause menu.
 */
using UnityEngine;
using DG.Tweening;
public class GUICtrl : MonoBehaviour {

	private plane gamePlane;
	
	public Pause PauseMenu;
	
	public Win WinMenu;
	
	public Lose LoseMenu;
	
	public Vector3 ArrowPositionThird;
	public Vector3 ArrowPositionFirst;
	
	public GameObject CrashOverlay;
	
	void Start()
	{
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
	}
	public void ChangeView()
	{
		GameObject cabinTmp = GameObject.FindGameObjectWithTag("Cabin");
		GameObject arrow = GameObject.FindGameObjectWithTag("Arrow");
		Cabin cabin = null;
		if(cabinTmp)
		{
			 cabin = cabinTmp.GetComponent<Cabin>();
		}
		// The camera's isfrist flag picks the branch. The arrow and cabin are found by tag on each
		// call and are skipped if missing; the camera switch runs either way.
		if(!gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
		{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeFirst();
			if(arrow !=null) arrow.GetComponent<Transform>().DOLocalMove(ArrowPositionThird, 0.5f);
			if(cabin != null) cabin.Show();
		}
		else
		{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeThird();
			if(arrow !=null)arrow.GetComponent<Transform>().DOLocalMove(ArrowPositionFirst, 0.5f);
			if(cabin != null) cabin.Hide();
		}
	}

	public void Pause()
	{
		// The branch follows GameData.isStop, which Lose and Pause.OnShow also set. It doesn't
		// follow the pause menu's own active state.
		if(GameData.isStop==true)
		{
			GameData.isStop = false;
			gamePlane.Run();
			PauseMenu.gameObject.SetActive(false);
		}
		else
		{
			GameData.isStop = true;
			gamePlane.Stop();
			PauseMenu.gameObject.SetActive(true);
		}
	}
	
	public void ShowWin()
	{
		WinMenu.gameObject.SetActive(true);
		WinMenu.OnShow();
	}
	
	public void ShowLose(string contextMessage="")
	{
		LoseMenu.OnShow(contextMessage);
	}
}
