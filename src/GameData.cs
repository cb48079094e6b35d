using UnityEngine;

public class GameData {
	
	public static bool isStop;
	
	public static int nowLevel = 1;
	
	/// <summary>
	/// Page k+1 of level select (levels 5k+1 to 5k+5) opens only with more than levelkstar[k]
	/// stars in all.
	/// </summary>
	public static int[] levelkstar = {0, 9, 19, 29};
	
	public static void SaveData()
	{
		PlayerPrefs.SetInt("level_num", nowLevel);
		int allstars = 0;
		for (int i = 1; i <= 20; i++)
		{
			allstars += PlayerPrefs.GetInt("levelstars" + i, 0);
		}
		PlayerPrefs.SetInt("allstars", allstars);
		PlayerPrefs.Save();
	}
}
