/*
 * Runs the win panel. It stops the plane, rates mission.time against three targets, saves the
 * rating and unlocks the next level, then animates the earned medals in turn. Start hides and
 * enlarges the medals and the banner, so ScaleImage can shrink each one to normal size after a
 * delay. Each finished medal plays a pitched sound and adds to count; when count reaches winlevel,
 * the banner scales in and the panel shakes.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;



public class Win : MonoBehaviour {
	
	private int winlevel=0;
	
	public RectTransform MedalOne;
	
	public RectTransform MedalTwo;
	
	public RectTransform MedalThree;
	
	public RectTransform TopBanner;
	
	private int count=0;
	
	public float duration=0.05f;
	
	void Start () {
		MedalOne.gameObject.SetActive(false);
		MedalTwo.gameObject.SetActive(false);
		MedalThree.gameObject.SetActive(false);
		TopBanner.gameObject.SetActive(false);
		MedalOne.localScale = new Vector3(4f,4f,4f);
		MedalTwo.localScale = new Vector3(4f, 4f, 4f);
		MedalThree.localScale = new Vector3(4f, 4f, 4f);
		TopBanner.localScale = new Vector3(2f, 2f, 2f);
	}

	public void OnShow () {
		GetComponent<CanvasGroup>().blocksRaycasts=true;
		gameObject.SetActive(true);
		// If the camera is in its isfrist mode, ChangeView on the parent GUICtrl switches it over
		// before play stops.
		if(GameObject.Find("GamePlane").GetComponent<plane>().ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist)
		{
			transform.parent.GetComponent<GUICtrl>().ChangeView();
		}
		
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();
		
		MissionCtrl mission = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		// Example: with jin 30, yin 20 and tong 10, a time of 25 gives 2. Below tong, winlevel
		// keeps its earlier value, which is 0 on the first show.
		if(mission.time>=mission.jin)
			{
			   winlevel=3;}
		else if(mission.time>=mission.yin)
			{
				winlevel=2;
			}
		else if(mission.time>=mission.tong)
			{
				winlevel=1;
			}
		// The stored rating for a level only ever rises.
		if(PlayerPrefs.GetInt("levelstars" + GameData.nowLevel,0)<winlevel)
			{
				PlayerPrefs.SetInt("levelstars" + GameData.nowLevel,winlevel);
			}
		if(GameData.nowLevel <20){
			PlayerPrefs.SetInt("level" + (GameData.nowLevel+1),1);
		}
		GameData.SaveData();
		
		Debug.Log(winlevel);
		// Delays step by duration, so with the default 0.05 the medals start at 0.1, 0.15 and 0.2
		// s. Each Invoke activates its medal as that medal's tween begins.
		if (winlevel > 0)
		      {Invoke("ShowMedalOne", 0.1f);
		       ScaleImage(MedalOne, () =>{
		       Play1();},0.1f);}
		if (winlevel > 1)
		      { ScaleImage(MedalTwo, () =>{
		       Play2();}, duration+0.1f);
		       Invoke("ShowMedalTwo", duration+0.1f);
		      }
		if (winlevel > 2)
		      { ScaleImage(MedalThree, () =>{
		       Play3();}, duration*2+0.1f);
		       Invoke("ShowMedalThree", duration*2+0.1f); 
		      }
	}
	
	void ShowMedalOne()
	
	{
		MedalOne.gameObject.SetActive(true);
		
	}
	
	void ShowMedalTwo()
	
	{
		MedalTwo.gameObject.SetActive(true);
		
	}
	
	void ShowMedalThree()
	
	{
		MedalThree.gameObject.SetActive(true);
		
	}
	public void OnNext(){
		// The level is read again from PlayerPrefs. At level 20 the ending scene loads, and
		// nothing below applies, because 20 isn't below 20.
		GameData.nowLevel = PlayerPrefs.GetInt("level_num");
		if(GameData.nowLevel+1 == 21)
		{
			LoadingCtrl.ChangeScene("ending");
		}
		// Before levels 6, 11 and 16, the game returns to level select on the matching page,
		// unless allstars is greater than the matching levelkstar entry.
		if(GameData.nowLevel+1 == 6 && PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[1])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 1;
		}
		else if(GameData.nowLevel+1 == 11 && PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[2])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 2;
		}
		else if(GameData.nowLevel+1 == 16 && PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[3])
		{
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage = 3;
		}
		else{
			if(GameData.nowLevel <20)
			 {GameData.nowLevel+=1;
			 PlayerPrefs.SetInt("level_num" ,GameData.nowLevel);
			 LoadingCtrl.ChangeScene("LoadLevelScene");}
			
		}
	}

	void ScaleImage(RectTransform r, DG.Tweening.TweenCallback cb=null, float delay=0)
	{
		// Ease.InExpo keeps the image large until late in the tween. The tween's id is the image's
		// object.
		DOTween.To(()=> r.localScale, 
		           x => r.localScale = x, new Vector3(1,1,1), duration).OnComplete(cb).SetDelay(delay).SetId(r.gameObject).SetEase(Ease.InExpo);
	}
	
	public void Retry()
	{
		LoadNextScene.Retry = true;
		GameData.isStop = false;
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
	}
	public void LevelSelect()
	{
		SceneCtrl.LoadPage("LevelSelect");
	}
	
	//Win界面star动画结束判断
	public void OnTweenComplete()
	{
		count++;
		// The banner waits until the number of finished medals equals winlevel. With winlevel 0,
		// no medal tween runs, so the banner never shows.
		if (count==winlevel)
		{
			TopBanner.gameObject.SetActive(true);
			ScaleImage(TopBanner, ()=>{OnShake();},0);			

		}
	}
	
	void OnShake () {
		DOTween.Shake(()=> transform.position, x => transform.position = x, 1, 50, 30, 90, true);
		Play4();
	}
	
	void Play1()
	{
		SoundEffect.PlayEffect("ps_Star", 1, 1, 0);
		OnTweenComplete();
	}
	void Play2()
	{
		SoundEffect.PlayEffect("ps_Star", 1, 1.2f, 0);
		OnTweenComplete();
	}
	void Play3()
	{
		SoundEffect.PlayEffect("ps_Star", 1, 1.6f, 0);
		OnTweenComplete();
	}
	void Play4()
	{
		SoundEffect.PlayEffect("ps_HitWindow", 1, 1, 0);
	}
}
