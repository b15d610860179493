using UnityEngine;

public class lookAt : MonoBehaviour {

	Animator anim;
	controller cont;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		cont = GetComponent<controller> ();
	}
	
	void OnAnimatorIK ()
	{
		// The head looks where the camera looks and the hand reaches for its aim point.
		anim.SetLookAtWeight (1f);
		anim.SetLookAtPosition (cont.lookattarget.transform.position);
		anim.SetIKPositionWeight (AvatarIKGoal.RightHand, 1f);
		anim.SetIKPosition (AvatarIKGoal.RightHand, cont.handarget.transform.position);
	}
}
