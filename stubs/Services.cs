// Stand-ins for outside services that can't run here: not their code. AdsManager stands in for the
// ad service (no ad is shown), StartApp.StartAppWrapper for the StartApp splash ad and SocialNetworks
// for the device's share sheet. Each call writes one line to standard output.
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();
	bool banner;

	/// <summary>Says so only when a banner was up, since the level selector hides it every frame.</summary>
	public void hideBanner()
	{
		if (banner)
		{
			banner = false;
			Console.WriteLine("Ads: banner hidden");
		}
	}

	public void showBanner()
	{
		banner = true;
		Console.WriteLine("Ads: banner shown");
	}

	public void ShowInterstitail()
	{
		Console.WriteLine("Ads: interstitial");
	}

	public void showUnityHeyzap()
	{
		Console.WriteLine("Ads: showUnityHeyzap");
	}

	public void ShowUnityAdmobHeyzap()
	{
		Console.WriteLine("Ads: ShowUnityAdmobHeyzap");
	}

	public void showHeyzapUnity()
	{
		Console.WriteLine("Ads: showHeyzapUnity");
	}
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Console.WriteLine("Share: " + title + " " + url);
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void showSplash()
		{
			Console.WriteLine("StartApp: splash ad");
		}
	}
}
