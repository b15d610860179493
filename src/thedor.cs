/*
 * Each networked call flips the "openback" bool on the grandparent's Animator and plays the
 * "doorsound" clip loaded from Resources.
 */
using UnityEngine;

public class thedor : MonoBehaviour {

	public AudioClip dooropen;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	[RPC]
	public void open (){
		if (transform.parent.parent.GetComponent<Animator>().GetBool("openback")) {
			transform.parent.parent.GetComponent<Animator>().SetBool("openback",false);
			
		}
		else {
			transform.parent.parent.GetComponent<Animator>().SetBool("openback",true);
			
		}
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("doorsound"));
	}

}
