using UnityEngine;

public class refer : MonoBehaviour {

	// The tree-chopping bar and its fill, for chopping.
	public GameObject treefill;
	public GameObject treegui;
}
