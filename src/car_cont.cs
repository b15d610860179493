/*
 * Moves a car from the local driver's input and sets its engine sound. The audio source is on only
 * while driver is set, and controller's getinside and getoutofcar set and clear it. Holding
 * Vertical eases speed toward maxspeed and volume toward 1. Releasing it eases both toward 0.
 */
using UnityEngine;

public class car_cont : MonoBehaviour {

	public GameObject driver;
	public GameObject camerapos;
	public AudioClip enginestart;
	public AudioClip enginestop;
	public float maxspeed=10.0f;
	public float speed;
	public float rspeed=10.0f;
	public float acceleration;
	public float retardation;
	public int numberofpeople;
	public int maxppeople;
	public float acc_up;
	public float acc_down;
	// Update is called once per frame
	void Update () {
		//check if driver
		if (driver) {
			GetComponent<AudioSource>().enabled=true;
			// Only this client's own driver steers; another player's car is driven on his client.
			if(driver.GetComponent<controller>().driving && driver.tag == "Player")
			{
			
				// Translation uses the speed left from last frame, so the car starts from 0 and
				// builds up over frames; Horizontal turns it by rspeed per frame, and only while
				// Vertical is held.
				transform.Translate (Vector3.forward * CFInput.GetAxis("Vertical") * speed * Time.deltaTime);
				//rotation
				if(CFInput.GetAxis("Vertical")!=0){
					transform.Rotate (0f,CFInput.GetAxis("Horizontal")*rspeed,0f);
					speed=Mathf.Lerp(speed,maxspeed,Time.deltaTime*acceleration);
					GetComponent<AudioSource>().volume=Mathf.Lerp(GetComponent<AudioSource>().volume,1.0f,Time.deltaTime*acc_up);
				}
				else
				{
					speed=Mathf.Lerp(speed,0,Time.deltaTime*retardation);
					GetComponent<AudioSource>().volume=Mathf.Lerp(GetComponent<AudioSource>().volume,0,Time.deltaTime*acc_down);
				}
			
			
			}
		}
		else 
				{
					GetComponent<AudioSource>().enabled=false;
				}

	
	}

}
