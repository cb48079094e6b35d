/*
 * Shows the mission time as a whole number next to three target times, jin, yin and tong, which
 * are read once at Start. Each frame, when the time falls below a target, that label fades out and
 * turns red, the labels below slide up and a sound plays. The red colour is the only record that a
 * target was passed, so each block runs once per label.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

public class TimeDisplay : MonoBehaviour {
	
	private MissionCtrl mission;
	
	private Text time;
	
	public Text bestTime1;
	
	public Text bestTime2;
	
	public Text bestTime3;
	
	void Start () {
		mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		time = GetComponent<Text>();
		bestTime1.text = mission.jin.ToString();
		bestTime2.text = mission.yin.ToString();
		bestTime3.text = mission.tong.ToString();
		time.GetComponent<Shadow>().effectColor = bestTime1.GetComponent<Shadow>().effectColor;
	}
	
	void Update () {
		// Example: with jin 60 and a time of 59.7, this block runs once. The time text then shows
		// 59 and takes the second label's shadow colour.
		if (bestTime1.color!=Color.red&&mission.time<mission.jin)
		{
			time.GetComponent<Shadow>().effectColor = bestTime2.GetComponent<Shadow>().effectColor;
			CanvasGroup cg = bestTime1.GetComponent<CanvasGroup>();
			RectTransform rt1 = bestTime1.GetComponent<RectTransform>();
			DOTween.To(()=> cg.alpha, z => cg.alpha = z, 0, 0.5f);
			bestTime1.color=Color.red;
			RectTransform rt2 = bestTime2.GetComponent<RectTransform>();
			RectTransform rt3 = bestTime3.GetComponent<RectTransform>();
			// The end positions are read now, so each label moves to where the label above it
			// stands in this frame.
			DOTween.To(()=>rt3.position, x => rt3.position = x, rt2.position, 0.5f);
			DOTween.To(()=>rt2.position, y=> rt2.position = y, rt1.position, 0.5f);
			GetComponent<AudioSource>().Play();
		}
		if (bestTime2.color!=Color.red&&mission.time<mission.yin)
		{
			time.GetComponent<Shadow>().effectColor = bestTime3.GetComponent<Shadow>().effectColor;
			CanvasGroup cg = bestTime2.GetComponent<CanvasGroup>();
			RectTransform crect = cg.GetComponent<RectTransform>();		
			RectTransform rt3 = bestTime3.GetComponent<RectTransform>();
			bestTime2.color=Color.red;
			DOTween.To(()=>rt3.position, x => rt3.position = x, crect.position, 0.5f);
			DOTween.To(()=> cg.alpha, x => cg.alpha = x, 0, 1);
			GetComponent<AudioSource>().Play();
		}
		if (bestTime3.color!=Color.red&&mission.time<mission.tong)
		{
			time.GetComponent<Shadow>().effectColor = Color.black;
			bestTime3.color=Color.red;
			CanvasGroup cg = bestTime3.GetComponent<CanvasGroup>();
			DOTween.To(()=> cg.alpha, x => cg.alpha = x, 0, 0.5f);
			GetComponent<AudioSource>().Play();
		}
		time.text = ((int)mission.time).ToString();
	}
}
