using UnityEngine;

public class menustate : MonoBehaviour {

	public int coins;
	// Use this for initialization
	void Start () {
		coins = PlayerPrefs.GetInt ("coins");
	}
	
	// Update is called once per frame
	void Update () {
		// Kept, so the next session (and weapons) reads the same count.
		PlayerPrefs.SetInt ("coins", coins);
	}
}
