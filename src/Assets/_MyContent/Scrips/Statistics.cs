/*
 * Keeps lifetime totals in PlayerPrefs: ZapisiIgru adds one game with its items, distance and play
 * time, and raises the stored best score and longest game when beaten; the getters read them back,
 * times as hh:mm:ss.
 */
using UnityEngine;

public class Statistics {

	public static int GetGamesPlayed() { return PlayerPrefs.GetInt("GamesPlayed"); }
	public static int GetItemsCollected() { return PlayerPrefs.GetInt("ItemsCollected"); }
	public static int GetMaxDist() { return PlayerPrefs.GetInt("MaxDist"); }
	public static int GetTotalDistance() { return PlayerPrefs.GetInt("TotalDistance"); }
	public static string GetFormatedTimePlayed() { return FormatTime(PlayerPrefs.GetFloat("TimePlayed")); }
	public static string GetFormatedLongestTimePlayed() { return FormatTime(PlayerPrefs.GetFloat("LongestTimePlayed")); }

	public static void ZapisiIgru(int dist, int items, int score, float vreme)
	{
		PlayerPrefs.SetInt("GamesPlayed", GetGamesPlayed()+1);
		PlayerPrefs.SetInt("ItemsCollected", GetItemsCollected()+items);
		PlayerPrefs.SetInt("TotalDistance", GetTotalDistance()+dist);
		// MaxDist holds the best score, bonus included, not the bare distance.
		if (score>GetMaxDist()) PlayerPrefs.SetInt("MaxDist", score);
		PlayerPrefs.SetFloat("TimePlayed", PlayerPrefs.GetFloat("TimePlayed")+vreme);
		if (vreme>PlayerPrefs.GetFloat("LongestTimePlayed")) PlayerPrefs.SetFloat("LongestTimePlayed", vreme);
	}

	static string FormatTime(float vreme)
	{
		int s=(int)vreme;
		// E.g. 3700 s gives 01:01:40; hours are not wrapped at 24.
		return string.Format("{0:00}:{1:00}:{2:00}", s/3600, s/60%60, s%60);
	}
}
