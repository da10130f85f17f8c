/*
 * Spawns its particle at this transform every five seconds, after a random first delay, restarting
 * its sound.
 */
using UnityEngine;

public class JustSpawnParticle : MonoBehaviour {
	public ParticlesE particula;
	
	// Use this for initialization
	void Start () {

		InvokeRepeating("Atira",Random.Range(0.3f,5f),5);
	}
	
	void Atira(){
		
		ParticleHelper.SpawParticle(particula, transform.position, transform.rotation);
		
		if(audio.enabled){
			audio.Stop();
			audio.Play();
		}
	}
}
