/*
 * Initializes Chartboost when enabled, caches a rewarded video in Start, and shows it when vid is
 * called.
 */
using UnityEngine;
using ChartboostSDK;

public class ad_s : MonoBehaviour {

	public int a;
	// Use this for initialization
	void Start () {

		CBExternal.cacheRewardedVideo (CBLocation.Default);

	
	}
	void Update()
	{

	}
	void OnEnable()
	{

		CBExternal.init ();

	}
	
	



	public void vid()
	{

		CBExternal.showRewardedVideo (CBLocation.Default);


	}
	
}
