// Stand-in for the Zenvirix ad SDK: it says what it was asked and shows no ad.
using UnityEngine;

public class ZenvirixCMS {
	public static bool startInterstitialShow;
	public static ZenvirixCMS Instance=new ZenvirixCMS();

	public void ShowStartInterstitial(int id) { Debug.Log("ad: start interstitial "+id); }
	public void ShowBanner(int id) { Debug.Log("ad: banner "+id); }
	public void HideBanner() { Debug.Log("ad: banner hidden"); }
	public void ShowInterstitial(int id) { Debug.Log("ad: interstitial "+id); }
}
