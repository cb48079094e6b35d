/*
 * Toggles the pause panel and keeps the game state in step with it.
 */
using UnityEngine;

using UnityEngine.UI;


public class Pause : MonoBehaviour {
	
	public void OnShow () {
		// The toggle comes first, so the branch reads the new state. A panel that was just hidden
		// resumes play and unlocks the Inactivator on this object; a panel that was just shown
		// stops play and locks it.
		gameObject.SetActive(!gameObject.activeSelf);
		GetComponent<CanvasGroup>().blocksRaycasts=true;
		if (!gameObject.activeSelf)
		{
			GameData.isStop=false;
			GameObject.Find("GamePlane").GetComponent<plane>().Run();
			GetComponent<Inactivator>().Unlock();
			
		}
		else 
		{
			GameData.isStop=true;
			GameObject.Find("GamePlane").GetComponent<plane>().Stop();
			GetComponent<Inactivator>().Lock();			
		}
	}
	
	public void OnRetry()
	{
		LoadNextScene.Retry = true;
		GameData.isStop = false;
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
	}
	
	public void OnLevelSelect()
	{
		SceneCtrl.LoadPage("LevelSelect");
	}
}
