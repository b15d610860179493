// Stand-in for the Time of Day sky (TOD_Sky, TOD_Camera): a sky renderer; these components draw nothing.
using UnityEngine;

public class TOD_Sky : MonoBehaviour { }

public class TOD_Camera : MonoBehaviour {
	public TOD_Sky sky;
}
