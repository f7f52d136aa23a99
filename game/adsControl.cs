using UnityEngine;

/// <summary>
/// Game scene: acts on the flags that Scriptings sets. An interstitial is requested for
/// "Interstitial" (a drawn game) or "InterstitialMenu" (main menu), and "WaitForLoad" 2 opens the
/// menu.
/// </summary>
public class adsControl : MonoBehaviour
{
	void Update()
	{
		if(PlayerPrefs.GetInt("Interstitial", 0)==1 || PlayerPrefs.GetInt("InterstitialMenu", 0)==1)
		{
			Ads.RequestInterstitial();
			PlayerPrefs.SetInt("Interstitial", 0);
			PlayerPrefs.SetInt("InterstitialMenu", 0);
		}
		if(PlayerPrefs.GetInt("WaitForLoad", 0)==2)
		{
			PlayerPrefs.SetInt("WaitForLoad", 0);
			Application.LoadLevel("menu");
		}
	}
}
