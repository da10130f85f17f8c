/*
 * When the player enters, turns on the AudioSource of each direct child of caravela1 named
 * "ParticlesCube", then destroys this trigger after one second.
 */
using UnityEngine;

public class LigaTiroCanhao : MonoBehaviour {

	public GameObject caravela1,caravela2;
	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Player")
		{
			foreach(Transform t in caravela1.transform)
			{
				if(t.name == "ParticlesCube")
				{
					t.audio.enabled = true;
				}
			}
			Destroy(this.gameObject, 1);
		}
	}
}
