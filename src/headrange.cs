using UnityEngine;
using System.Collections.Generic;

public class headrange : MonoBehaviour {

	public GameObject tg;
	public GameObject lastseen;
	private bool hasseenplayer;
	public GameObject main;
	public List<GameObject> inrange= new  List<GameObject>(); 
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

			tg=checkdesiredtarget();
			if(tg!=null)
			{
				// Player targets make the zombie go for them on all clients (sent every frame, so not
				// buffered); any other target sets the zombie roaming.
				if(tg.tag =="Player" ||tg.tag=="otherplayer")
		   			transform.root.GetComponent<PhotonView>().RPC("detectedplayer",PhotonTargets.All);
				else
					transform.root.GetComponent<PhotonView>().RPC("freeroam",PhotonTargets.All);


			}
		//no targets inrange
		if (tg == null) 
		{
		
			transform.root.GetComponent<PhotonView>().RPC("freeroam",PhotonTargets.All);
			
		}

	
	}
	void OnTriggerEnter(Collider other)
	{
		// Only Player and house tags become candidates; each entry plays the detect sound on every
		// client.
		if (other.gameObject.tag == "Player"||other.gameObject.tag=="house") {
			
			inrange.Add(other.gameObject);
			transform.root.GetComponent<PhotonView>().RPC("sawsomething",PhotonTargets.All);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == tg)
		{
			lastseen.transform.position = other.gameObject.transform.position;
			hasseenplayer = true;
		}
		if (other.gameObject.tag == "Player"||other.gameObject.tag=="house") {
			inrange.Remove(other.gameObject);
		}
	}

	//get the target with the max aggression
	public GameObject checkdesiredtarget()
	{
		// The comparison is strict, so ties keep the earlier entry, and if no agro is above zero
		// the first entry wins.
		int index = 0;
		int agro = 0;
		for(int i=0;i<inrange.Count;i++)
		{
			if (inrange[i] && inrange[i].GetComponent<AGRO>().agro>agro) {
				agro=inrange[i].GetComponent<AGRO>().agro;
				index=i;			
			}
		}

		if(inrange.Count==0)
			return null;
		// A destroyed entry stays in the list but is passed over; if the pick is still one (no
		// live agro above zero and the first entry gone), the last-seen marker is used in its place.
		if(inrange[index])
		return inrange[index];
		else if(hasseenplayer)
		{
			return lastseen;
		}
		return null;

	}
}
