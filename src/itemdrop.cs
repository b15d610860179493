using UnityEngine;

public class itemdrop : MonoBehaviour {

	// Index in the picker's allweap.
	public int itemid;

	[RPC]
	public void pickup ()
	{
		Destroy (gameObject);
	}
}
