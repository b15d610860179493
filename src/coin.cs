/*
 * Shows the menustate coin count in this Text every frame. While this object is enabled, it also
 * adds one coin each time Chartboost reports a finished rewarded video.
 */
using UnityEngine;


using UnityEngine.UI;
using ChartboostSDK;

public class coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}
	// Update is called once per frame
	void Update () {



	GetComponent<Text> ().text =GameObject.Find ("manager").GetComponent<menustate> ().coins.ToString ()+"  coins";
	}
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		GameObject.Find ("manager").GetComponent<menustate> ().coins++;
		
		
	}
	
}
