/*
 * Counts the level clock down on each frame that is not paused, and moves through missionList
 * whenever the plane comes within reachDistance of the current target. Reaching the last target
 * shows the win screen, and an empty clock shows the lose screen. Start must have found GamePlane
 * before Update runs; ResetMisson reloads the level.
 */
using UnityEngine;

public class MissionCtrl : MonoBehaviour {
	
	public Transform[] missionList;
	
	public int nowMissionID;
	
	public bool missionOver;
	
	/// <summary>
	/// Seconds left; jin, yin and tong are the gold, silver and bronze thresholds of time left.
	/// </summary>
	public float time;
	
	public float jin;
	
	public float yin;
	
	public float tong;
	
	public float reachDistance = 10;
	
	private Transform gamePlane;
	
	void Start () {
		gamePlane = GameObject.Find("GamePlane").transform;
	}
	
	void Update () {
		if (GameData.isStop || missionOver) return;
		time -= Time.deltaTime;
		if (Vector3.Distance(gamePlane.position, missionList[nowMissionID].position) < reachDistance)
		{
			if (nowMissionID == missionList.Length - 1)
			{
				missionOver = true;
				GameObject.Find("Canvas").GetComponent<GUICtrl>().ShowWin();
				return;
			}
			nowMissionID++;
		}
		if (time <= 0)
		{
			time = 0;
			GameObject.Find("Canvas").GetComponent<GUICtrl>().ShowLose("Time is up!");
		}
	}
	
	public void ResetMisson()
	{
		LoadingCtrl.ChangeScene("LoadLevelScene");
	}
}
