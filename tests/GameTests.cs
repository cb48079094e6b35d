using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static StringWriter output;

	// A new game at the given level, built and started by the example, with empty PlayerPrefs.
	static string Play(string commands = "", int level = 1)
	{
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

	[Fact]
	public void FlyingThroughTheTargetsWinsAndSavesTheLevel()
	{
		string shown = Play("fly 0 0 100\nframes 1\nfly 50 0 200\nframes 1\nfly 0 50 300\nframes 30\nshow");
		Assert.Contains("targets 3/3", shown);
		Assert.Contains("win menu True", shown);
		Assert.Contains("medals 3, banner True", shown);
		Assert.Contains("saved levelstars1 3, level2 unlocked 1, allstars 3, level_num 1", shown);
	}
}
