// Stand-in for the AdMob Android plug-in: shows no ads, only records what the game asked for.
public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { bottomCenter }

public static class AdMobAndroid
{
	public static string publisherId, interstitialId;
	public static AdMobAndroidAd? banner;
	public static AdMobAdPlacement? placement;
	public static int interstitialsDisplayed;

	public static void init(string publisherId)
	{
		AdMobAndroid.publisherId = publisherId;
	}

	public static void requestInterstital(string interstitialUnitId)
	{
		interstitialId = interstitialUnitId;
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banner = type;
		AdMobAndroid.placement = placement;
	}

	public static void displayInterstital()
	{
		interstitialsDisplayed++;
	}
}
