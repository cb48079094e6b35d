/*
 * Shows mission progress as a count over the length of the mission list, and pulses its size when
 * the current mission changes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TargetDisplay : MonoBehaviour {
    //更新飞行任务目标指针
    private MissionCtrl mission;
    public Text Displaytext;
    int count=0;
	// Use this for initialization
	void Start () {
        mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
        count = mission.nowMissionID;
	}
	
	// Update is called once per frame
	public void Update () {
        if (count != mission.nowMissionID)
        {
            RectTransform rect= this.GetComponent<RectTransform>();
            // Scales up to 2 in 0.2 s, and the yoyo loop brings it back.
            rect.DOScale(2.0f, 0.2f).SetLoops(2, LoopType.Yoyo);
            count = mission.nowMissionID;
        }
        // missionOver adds one. With three missions, nowMissionID 2 and missionOver true, it reads
        // "3/3".
        Displaytext.text = (mission.nowMissionID+(mission.missionOver?1:0)).ToString() + "/" + mission.missionList.Length;
	}
}
