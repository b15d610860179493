using UnityEngine;

public class AGRO : MonoBehaviour {
	/// <summary>
	/// Aggression score; headrange targets the in-range object with the highest value.
	/// </summary>
	public int agro;
	// Use this for initialization
	void Start () {
	
	}
	void Update()
	{


	}
	
}
