/*
 * Shows the lose panel with a message, and stops play by setting GameData.isStop and stopping the
 * plane.
 */
using UnityEngine;
using UnityEngine.UI;


public class Lose : MonoBehaviour {
	
	public Text ContextMessage;
	
	public void OnShow (string contextMessage)
	{
		GetComponent<CanvasGroup>().blocksRaycasts=true;
		ContextMessage.text = contextMessage;
		gameObject.SetActive(true);
		SoundEffect.PlayEffect("ps_Lose", 1, 1, 0);
		GameData.isStop = true;
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();
	}
	
	public void OnLevelSelect()
	{
		SceneCtrl.LoadPage("LevelSelect");
	}
	
	public void OnRetry()
	{
		LoadNextScene.Retry = true;
		GameData.isStop = false;
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
		// Scaling to zero hides the panel while it stays active in the hierarchy.
		transform.localScale = new Vector3(0,0,0);
	}
}
