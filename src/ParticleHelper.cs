using UnityEngine;

public class ParticleHelper : MonoBehaviour {

	//uma particula para cada ParticlesE, na ordem do enum
	public GameObject[] particles;

	private static ParticleHelper instance;

	void Awake () {
		instance = this;
	}

	public static void SpawParticle (ParticlesE particle, Vector3 pos, Quaternion rot) {
		Instantiate(instance.particles[(int)particle], pos, rot);
	}
}
