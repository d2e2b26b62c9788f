/*
 * Keeps its GameObject across scene loads and, on start, initialises the AdMobAndroid plugin,
 * requests an interstitial and shows a bottom banner.
 */
using System;
using UnityEngine;

[Serializable]
public class dondestroy : MonoBehaviour
{
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public virtual void Start()
	{
		AdMobAndroid.init ("ca-app-pub-0000000000000000/0000000001");
		AdMobAndroid.requestInterstital ("ca-app-pub-0000000000000000/0000000002");
		AdMobAndroid.createBanner (AdMobAndroidAd.smartBanner, AdMobAdPlacement.bottomCenter);
	}

}
