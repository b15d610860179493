/*
 * Spawn-point cooldown: after ai_spawner clears canspawn, timer counts to interval seconds, then
 * resets and sets canspawn again.
 */
using UnityEngine;

public class enabledisable : MonoBehaviour {

	public bool canspawn;
	public float timer;
	public float interval;
	public float timer2;
	public int spawned;
	public int spawnlimit=4;
	// Use this for initialization
	void Start () {
	
	}
	void Update()
	{
		if (!canspawn) {
			timer+=Time.deltaTime;
			if(timer >= interval)
			{
				timer=0;
				canspawn =true;

			}		
		
		}

	}
}
