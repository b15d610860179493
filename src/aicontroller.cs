/*
 * Drives one zombie through RPCs sent to all clients. headrange on the rangecontroller supplies
 * the target and calls detectedplayer or freeroam each frame. detectedplayer chooses chase or
 * attack by comparing distance with attackrange. While isattacking is set, a coroutine deals one
 * hit per second. freeroam walks at 0.5 and keeps turning while the forward ray is blocked.
 */
using UnityEngine;
using System.Collections;

public class aicontroller : MonoBehaviour {

	public float dmg;
	public float speed;
	public enum intel{smart, zombie};
	public intel aitype;
	public GameObject rangecontroller;
	public GameObject target;
	public Animator anim;
	public float attackrange;
	public int moveDir = 0;
	public float rotSpeed;
	public bool attensiononplayer;
	public bool isattacking;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		isattacking = false;
		// Started once; the loop lives as long as the object and only deals damage while
		// isattacking is set.
		StartCoroutine("attacking");
	}
	
	// Update is called once per frame
	void Update () {
		// Once alerted, the target stays fixed instead of following the head range's pick, until
		// that target is gone.
		if (!attensiononplayer || !target) {
			target = rangecontroller.GetComponent<headrange> ().tg;		
		}
	
	}
	[RPC]
	public void freeroam()
	{
		
				speed = 0.5f;
				isattacking=false;
				anim.SetBool("walk",true);
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
				// moveDir is 0 or 1, so the zombie either goes straight or turns at 90*rotSpeed
				// degrees per second.
				transform.Rotate(Vector3.up, 90 * (rotSpeed) * Time.smoothDeltaTime*moveDir);
				RaycastHit hit;
				// The ray starts at the CharacterController centre and reaches 5 units; a hit on
				// something named 1sight leaves moveDir as it was, and any other hit starts the
				// turn.
				if(Physics.Raycast(transform.position+GetComponent<CharacterController>().center,transform.forward,out hit,5f))
				{
					Debug.Log("NONE");
					if(hit.transform.name!="1sight")
					{
						moveDir = 1;
					}
					
				}
				else
				{
					// The turn stops only once the ray hits nothing.
					moveDir=0;
				}

	
	}
	[RPC]
	public void detectedplayer()
	{	
				speed = 2f;
				// target must be set here; e.g. attackrange 2 and distance 2.0 chases, while 1.9
				// attacks.
				if(Vector3.Distance(transform.position,target.transform.position)>=attackrange)
				{	
				
					GetComponent<PhotonView>().RPC("chaseplayer",PhotonTargets.All);
				}
				else
					if(Vector3.Distance(transform.position,target.transform.position)<attackrange)
					{
						GetComponent<PhotonView>().RPC("attackplayer",PhotonTargets.All);
					}
			}
	[RPC]
	public void sawsomething()
	{
		transform.root.GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load("zombie_detect"));
		}
	[RPC]
	public void chaseplayer()
	{
		
				transform.LookAt (target.transform);
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
				anim.SetBool ("walk", true);
				isattacking=false;
		}
	[RPC]
	public void attackplayer()
	{
				anim.SetBool("walk",false);
				anim.SetTrigger("attack");
				isattacking=true;
		
		}
	[RPC]
	public void alerted(GameObject obj)
	{
		attensiononplayer = true;
		target = obj;
		// Called directly rather than by RPC, so on this client it picks chase or attack at once
		// for the new target.
		detectedplayer ();

	}

	void OnCollisionEnter(Collision collision)
	{

	}
	/// <summary>
	/// Each second of attack, one hit lowers target health by dmg and drops the main camera height
	/// by 0.2, which cameraA eases back.
	/// </summary>
	public IEnumerator attacking()
	{
		while (true) {
			yield return new WaitForSeconds(1f);
			if (isattacking) {
				target.GetComponent<stats> ().health -= dmg;
				Camera.main.GetComponent<cameraA> ().height -= 0.2f;
				GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("zombie_att"));
				target.GetComponent<AudioSource> ().PlayOneShot ((AudioClip)Resources.Load ("p_hurt"));
			}
		}
	}

}
