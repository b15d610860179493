/*
 * Runs a tree-cutting timer. choppin disables the controller for treecuttime seconds and sets
 * cutting. Meanwhile Update advances tim and fills the progress image for the local Player. Once
 * tim reaches treecuttime, Update resets it, and the GUI is hidden.
 */
using UnityEngine;
using System.Collections;

public class chopping : MonoBehaviour {

	public GameObject treefill;
	public GameObject treegui;
	public float treecuttime;
	public float tim;
	bool cutting;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		treefill = GameObject.Find ("referrer").GetComponent<refer> ().treefill;
		treegui = GameObject.Find ("referrer").GetComponent<refer> ().treegui;
		// The reset is checked before the increment, so the bar clears on the frame after tim
		// passes treecuttime.
		if (tim >= treecuttime) {
				tim=0;
				cutting=false;
				
				
			}
		if(cutting)
			
				{
					tim+=Time.deltaTime;
					if(gameObject.tag=="Player")
					{
					treegui.SetActive(true);
					treefill.GetComponent<UnityEngine.UI.Image>().fillAmount=tim/treecuttime;
					}
				}
			if (!cutting) {
				treegui.SetActive(false);
			}


	
	}
	public IEnumerator choppin()
	{


		GetComponent<controller> ().enabled = false;
		cutting=true;
		yield return new WaitForSeconds(treecuttime);
		
		GetComponent<controller> ().enabled = true;
	

	}

}
