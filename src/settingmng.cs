/*
 * Holds the shop button, which the demo builds hidden and reports.
 */
using UnityEngine;

public class settingmng : MonoBehaviour {

	public GameObject shopbutton;
}
