// Stand-in for the AdmobAd ad plug-in: no ad service is reached and no ad is shown; a request is only printed.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool option)
	{
		Console.WriteLine("ad: interstitial requested");
	}
}
