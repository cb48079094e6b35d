/*
 * Plays the example level through its command interface and checks the objects, saved PlayerPrefs
 * and console text it leaves behind. Play resets PlayerPrefs and GameData, captures the console
 * and runs a new level. Do sends more lines into that level and returns only their output, so Play
 * must run first. The console writer, the stub's object list, PlayerPrefs and GameData are all
 * static, which is why the tests do not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static StringWriter output;

	// A new game at the given level, built and started by the example, with empty PlayerPrefs.
	static string Play(string commands = "", int level = 1)
	{
		// Clearing PlayerPrefs keeps stars saved by one test out of the next; GameData's statics
		// are reset here because a scene reload never resets them.
		PlayerPrefs.DeleteAll();
		GameData.nowLevel = level;
		GameData.isStop = false;
		Console.SetOut(output = new StringWriter());
		Program.Run(new StringReader(commands));
		return output.ToString();
	}

	// Runs command lines in the level started by Play; returns what they print.
	static string Do(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines) Program.Command(line);
		return output.ToString();
	}

	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	// Flies through the three targets with the given time left.
	static void Finish(float time)
	{
		// Time is set before the frames, so it decides the medals. Each 'frames 1' lets
		// MissionCtrl see the plane at the current target before it moves on, and spends only 1/60
		// s.
		Get<MissionCtrl>("a_Mission").time = time;
		Do("fly 0 0 100", "frames 1", "fly 50 0 200", "frames 1", "fly 0 50 300", "frames 1");
	}

	static int Medals() => new[] { "MedalOne", "MedalTwo", "MedalThree" }.Count(m => GameObject.Find(m) != null);

	[Fact]
	public void FlyingThroughTheTargetsWinsAndSavesTheLevel()
	{
		// 'frames 30' gives the win screen time to show its medals, which the medal test finds
		// absent after 10 frames and present after 30.
		string shown = Play("fly 0 0 100\nframes 1\nfly 50 0 200\nframes 1\nfly 0 50 300\nframes 30\nshow");
		Assert.Contains("targets 3/3", shown);
		Assert.Contains("win menu True", shown);
		Assert.Contains("medals 3, banner True", shown);
		Assert.Contains("saved levelstars1 3, level2 unlocked 1, allstars 3, level_num 1", shown);
	}

	[Fact]
	public void ChangeViewSwitchesCameraCabinAndArrow()
	{
		Play("click Canvas ChangeView\nframes 40");
		Assert.True(Get<ThirdCameraCtrl>("ThirdCamera").isfrist);
		Assert.Equal(1, Get<Transform>("Cabin").localScale.x);
		Assert.Equal(new Vector3(0, 0, 2), Get<Transform>("Arrow").localPosition);
		Do("click Canvas ChangeView", "frames 40");
		Assert.False(Get<ThirdCameraCtrl>("ThirdCamera").isfrist);
		Assert.Equal(0, Get<Transform>("Cabin").localScale.x);
		Assert.Equal(new Vector3(0, 3, 0), Get<Transform>("Arrow").localPosition);
	}

	[Fact]
	public void PauseFromTheHudStopsClockAndPlaneUntilPressedAgain()
	{
		Play("click Canvas Pause\nframes 60");
		Assert.True(GameData.isStop);
		Assert.False(Get<plane>("GamePlane").isRun);
		Assert.NotNull(GameObject.Find("PauseMenu"));
		// Paused frames leave the clock at exactly 60, since MissionCtrl.Update returns while
		// GameData.isStop is set.
		Assert.Equal(60, Get<MissionCtrl>("a_Mission").time);
		Do("click Canvas Pause", "frames 60");
		Assert.False(GameData.isStop);
		Assert.True(Get<plane>("GamePlane").isRun);
		Assert.Null(GameObject.Find("PauseMenu"));
		Assert.True(Get<MissionCtrl>("a_Mission").time < 60);
	}

	[Fact]
	public void PauseMenuAlternatesPauseAndResumeAndLocksTheControls()
	{
		Play("click PauseMenu OnShow");
		Assert.True(GameData.isStop);
		Assert.False(Get<plane>("GamePlane").isRun);
		Assert.False(Get<Selectable>("ViewButton").interactable);
		Do("click PauseMenu OnShow");
		Assert.False(GameData.isStop);
		Assert.True(Get<plane>("GamePlane").isRun);
		Assert.True(Get<Selectable>("ViewButton").interactable);
		Assert.Null(GameObject.Find("PauseMenu"));
	}

	[Fact]
	public void InactivatorDisablesOrHidesByItsHideMode()
	{
		Play();
		Inactivator inactivator = Get<GUICtrl>("Canvas").PauseMenu.GetComponent<Inactivator>();
		inactivator.Lock();
		Assert.False(Get<CanvasGroup>("JoystickGroup").interactable);
		Assert.NotNull(GameObject.Find("ViewButton"));
		inactivator.Unlock();
		inactivator.Hide = true;
		inactivator.Lock();
		Assert.Null(GameObject.Find("ViewButton"));
		Assert.Null(GameObject.Find("JoystickGroup"));
		inactivator.Unlock();
		Assert.True(Get<Selectable>("ViewButton").interactable);
		Assert.True(Get<CanvasGroup>("JoystickGroup").interactable);
	}

	[Fact]
	public void MissionMovesOnOnlyAtTheCurrentTargetAndIsLostWhenTimeRunsOut()
	{
		// The plane sits on the second target, but only the current one counts, so the mission
		// stays at 0.
		Play("fly 50 0 200\nframes 1");
		MissionCtrl mission = Get<MissionCtrl>("a_Mission");
		Assert.Equal(0, mission.nowMissionID);
		Do("fly 0 0 100", "frames 1");
		Assert.Equal(1, mission.nowMissionID);
		Do("frames 3600");
		Assert.Equal("Time is up!", Get<Text>("LoseMessage").text);
		Assert.Null(GameObject.Find("WinMenu"));
	}

	[Fact]
	public void TimeDisplayMarksEachPassedThresholdOnce()
	{
		Play();
		MissionCtrl mission = Get<MissionCtrl>("a_Mission");
		// This is just under the gold mark of 45. One second later the text reads 43, and the mark
		// is passed once, with one medal sound.
		mission.time = 44.9f;
		Assert.Single(Do("frames 60").Split('\n'), l => l.Contains("Sound ps_Medal"));
		Assert.Equal("43", Get<Text>("TimeDisplay").text);
		Assert.Equal(Color.red, Get<Text>("BestTime1").color);
		Assert.Equal(0, Get<CanvasGroup>("BestTime1").alpha);
		Assert.NotEqual(Color.red, Get<Text>("BestTime2").color);
		Assert.DoesNotContain("Sound", Do("frames 60"));
		mission.time = 14;
		// Jumping straight to 14 passes both the silver mark of 30 and the bronze mark of 15 at
		// once, so two sounds play within the same second.
		Assert.Equal(2, Do("frames 60").Split('\n').Count(l => l.Contains("Sound ps_Medal")));
		Assert.Equal(Color.red, Get<Text>("BestTime3").color);
	}

	[Fact]
	public void TargetDisplayCountsTargetsAndPulsesOnChange()
	{
		Play("fly 0 0 100\nframes 11");
		Assert.Equal("1/3", Get<Text>("TargetDisplay").text);
		// The target is reached on the first frame. Ten frames later the label is still over 1.5
		// times its size, and 30 frames after that it is back to 1.
		Assert.True(Get<Transform>("TargetDisplay").localScale.x > 1.5f);
		Do("frames 30");
		Assert.Equal(1, Get<Transform>("TargetDisplay").localScale.x);
		Finish(50);
		Assert.Equal("3/3", Get<Text>("TargetDisplay").text);
	}

	[Fact]
	public void WinScreenGivesMedalsByTimeLeftAndKeepsTheBestRecord()
	{
		Play("click Canvas ChangeView", 3);
		Finish(50);
		Assert.False(Get<ThirdCameraCtrl>("ThirdCamera").isfrist);
		Assert.Equal(0, Medals());
		Do("frames 10");
		Assert.Null(GameObject.Find("TopBanner"));
		Do("frames 20");
		Assert.Equal(3, Medals());
		Assert.NotNull(GameObject.Find("TopBanner"));
		foreach (var (time, medals) in new[] { (35f, 2), (20f, 1), (5f, 0) })
		{
			// Retry reloads the scene. nowLevel is static and PlayerPrefs stay in memory, so the
			// level stays 3 and the saved record carries over.
			Do("click WinMenu Retry");
			Finish(time);
			Do("frames 30");
			Assert.Equal(medals, Medals());
			Assert.Equal(medals > 0, GameObject.Find("TopBanner") != null);
		}
		// Later wins earned 2, 1 and 0 medals, but the saved stars stay at the first win's 3.
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars3"));
		Assert.Equal(1, PlayerPrefs.GetInt("level4"));
		Assert.Equal(3, PlayerPrefs.GetInt("allstars"));
		Assert.Equal(3, PlayerPrefs.GetInt("level_num"));
	}

	[Fact]
	public void NextLoadsTheNextLevelUnlessStarsAreShortOrTheGameIsOver()
	{
		foreach (int level in new[] { 5, 10, 15 })
		{
			Play("", level);
			Finish(50);
			Assert.Contains("Scene LevelSelect", Do("click WinMenu OnNext"));
			// With no other stars, the next level's page is locked, so OnNext opens level select
			// on page level/5: 1, 2 or 3.
			Assert.Equal(level / 5, LevelSelectCtrl.firstpage);
		}
		Play("", 5);
		// Twelve stars from levels 1 to 4 plus level 5's three make 15, more than levelkstar[1] =
		// 9, so page two and level 6 open.
		for (int i = 1; i < 5; i++) PlayerPrefs.SetInt("levelstars" + i, 3);
		Finish(50);
		Assert.Contains("Scene LoadLevelScene", Do("click WinMenu OnNext"));
		Assert.Equal(6, GameData.nowLevel);
		Play("", 20);
		Finish(50);
		Assert.Equal("Scene ending\n", Do("click WinMenu OnNext"));
	}

	[Fact]
	public void RetryFromEachMenuReloadsTheLevelRunningAndLevelSelectLeavesIt()
	{
		foreach (string retry in new[] { "PauseMenu OnRetry", "WinMenu Retry", "LoseMenu OnRetry" })
		{
			Play("fly 0 0 100\nframes 1\nclick Canvas Pause\nclick " + retry + "\nframes 60");
			Assert.Equal(0, Get<MissionCtrl>("a_Mission").nowMissionID);
			Assert.True(Get<MissionCtrl>("a_Mission").time < 60);
		}
		foreach (string select in new[] { "PauseMenu OnLevelSelect", "WinMenu LevelSelect", "LoseMenu OnLevelSelect" })
			Assert.Contains("Scene LevelSelect", Play("click " + select));
	}

	[Fact]
	public void LoseScreenShowsItsMessageStopsTheGameAndPlaysItsSound()
	{
		string said = Play("click Canvas ShowLose You crashed\nframes 1");
		Assert.Equal("You crashed", Get<Text>("LoseMessage").text);
		Assert.True(GameData.isStop);
		Assert.False(Get<plane>("GamePlane").isRun);
		Assert.Contains("Sound ps_Lose", said);
	}

	[Fact]
	public void StuntSucceedsOnACleanPassAndFailsOnAnyOtherHit()
	{
		Play();
		StuntBox box = new GameObject("StuntBox").AddComponent<StuntBox>();
		Do("frames 1");
		// After one frame, the Build box and this one both carry numbered names, with this one's
		// number one above an existing StuntBox_ name.
		Assert.NotNull(GameObject.Find("StuntBox_" + (int.Parse(box.name.Split('_')[1]) - 1)));
		Assert.Contains("Yolo failed", Do("hit " + box.name, "hit Rock", "leave Rock", "leave " + box.name));
		Assert.Contains("Yolo Success", Do("hit " + box.name, "leave " + box.name));
	}

	[Fact]
	public void JoystickKnobFollowsThePressWithinItsReach()
	{
		Play("press 120 90");
		TouchInput stick = Get<TouchInput>("Joystick");
		Transform knob = Get<Transform>("Knob");
		Assert.Equal(new Vector3(120, 90, 0), knob.position);
		Do("drag 150 150");
		// The drag offset (50, 50) from the rest point (100, 100) is 70.7 long and is cut to a
		// reach of 50, so y is 100 + 35.355.
		Assert.Equal(135.355f, knob.position.y, 3);
		stick.BoxMode = true;
		Do("drag 40 170");
		// In box mode each axis is clamped on its own, so the offset (−60, 70) becomes (−50, 50).
		Assert.Equal(new Vector3(50, 150, 0), knob.position);
		stick.Horizontal = false;
		Do("drag 120 130", "release", "frames 1");
		Assert.Equal(new Vector3(55, 125, 0), knob.position);
		Do("frames 20");
		Assert.Equal(new Vector3(100, 100, 0), knob.position);
		Do("area 100 60");
		Assert.Equal(new Vector3(100, 60, 0), knob.position);
	}

	[Fact]
	public void JoystickDeltaHasDeadZoneSignedCurveAndEasing()
	{
		Play();
		TouchInput stick = Get<TouchInput>("Joystick");
		Assert.Equal(new Vector2(10, 10), stick.DeadZoneImg.rectTransform.sizeDelta);
		Assert.Same(stick.CurveX.keys, stick.CurveY.keys);
		Do("press 150 100", "drag 150 100");
		Assert.Equal(0.2f, stick.delta.x, 5);
		Do("drag 105 100");
		Assert.Equal(0.1f, stick.delta.x, 5);
		stick.Interpolate = false;
		Do("drag 80 90");
		// The offset (−20, −10) is (−0.4, −0.2) of the reach. y does not exceed the 0.2 dead zone
		// and gives 0, and CurveX maps 0.4 to 0.2, keeping the sign.
		Assert.Equal(new Vector2(-0.2f, 0), stick.delta);
		Do("drag 150 150");
		// The clamped offset is 0.7071 of the reach, and CurveX gives 0.25 + 0.75 · 0.2071 / 0.5 =
		// 0.5607.
		Assert.Equal(0.5607f, stick.delta.x, 3);
	}
}
