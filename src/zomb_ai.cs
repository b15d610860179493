/*
 * Moves an agent between waypoints until a forward sphere cast spots a Player or otherplayer
 * object, then faces and attacks it. Each frame, checkfortarget updates curtarget and sawtarget
 * first, and Update then sends curtarget to the NavMeshAgent and picks chasing or patrol from
 * sawtarget. p indexes waypoints and wraps to zero after the last one.
 */
using UnityEngine;

public class zomb_ai : MonoBehaviour {

	Animator anim; 
	
	public enum stat {
		
		idle,
		roam,
		attack,
		chase,
		eat
		
	};

	public stat aistate = stat.idle;
	public float speed;
	
	public bool sawtarget;
	
	public float g;
	public float range;

	public float attack;
	
	public float chasingrange;
	
	public float attackrange;
	
	public GameObject[] waypoints;
	
	public GameObject curtarget;
	
	
	public int p;

	public GameObject head;

	public NavMeshAgent nv;

	bool move = true;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		nv = GetComponent<NavMeshAgent>();
		curtarget = waypoints[p];
	}
	
	// Update is called once per frame
	void Update () {

		checkfortarget();
		
		
		nv.SetDestination (curtarget.transform.position);

		

		if (sawtarget) {

			transform.LookAt (curtarget.transform);

			anim.SetBool("walk",true);
			
			// After an attack the zombie waits until the target is out of attack range again.
			if (move || Vector3.Distance(transform.position, curtarget.transform.position) > attackrange) {
				if (Vector3.Distance(transform.position, curtarget.transform.position) <= attackrange) {
					anim.SetTrigger("attack");
					anim.SetBool ("walk",false);

					move = false;
				}
				else {
					anim.SetBool ("walk",true);
					move = true;
				}
				
			}
		}
		
		else if (!sawtarget) {

			curtarget = waypoints[p];
			Vector3 target = curtarget.transform.position;
			// Flattening the height keeps the patrol LookAt and Translate level.
			target.y = transform.position.y;
			
			transform.LookAt (target);
			anim.SetBool("walk",true);
			transform.Translate(Vector3.forward * speed* Time.deltaTime);
			
			// Within 3 units the route moves on to the next waypoint.
			if (Vector3.Distance(transform.position, curtarget.transform.position) <= 3) {
				p++;
				
			}
			
			if (p == waypoints.Length) {
				p = 0;
			}
			
		}
		
		
	}
	
	public void checkfortarget () {
		
		RaycastHit hit;
		
		// Probes 10 units ahead from the head, with a radius of half the box collider's height.
		if (Physics.SphereCast(head.transform.position, GetComponent<BoxCollider>().size.y/ 2, transform.forward, out hit, 10)) {
			
			if (hit.transform.tag == "Player" || hit.transform.tag == "otherplayer") {
				
				curtarget = hit.transform.gameObject;
				
				sawtarget = true;
			}
		}
		
		// A gone target is dropped, and the route's waypoint takes its place.
		if (!curtarget) {
			sawtarget = false;
			curtarget = waypoints[p];
		}
		// A target more than 20 units away is dropped, so Update's patrol branch runs in this same
		// frame.
		if (Vector3.Distance(transform.position, curtarget.transform.position) > 20) {
			sawtarget = false;
		}
		
	}
	
	
	
}
