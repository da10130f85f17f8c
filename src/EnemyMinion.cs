/*
 * When a trigger tagged MeleeWeapon enters, the minion's body and head meshes flash red for a
 * tenth of a second; RangedWeapon and other tags do nothing.
 */
using UnityEngine;
using System.Collections;

public class EnemyMinion : MonoBehaviour {
	
	public GameObject mesh;
	public GameObject meshHead;
	public ParticlesE particulaDeMorte;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		switch (other.tag) {
			case "MeleeWeapon":
				Debug.Log(other);
				ApplyDamage();
				break;
			case "RangedWeapon":
				break;
			default:
				break;
		}
	}
	
	void ApplyDamage(){
		StartCoroutine(ChangeShaderTint());
	}
	
	/// <summary>
	/// Each .material access gives the renderer its own instance, so only this minion is tinted;
	/// overlapping hits run separate coroutines.
	/// </summary>
	IEnumerator ChangeShaderTint(){
		Debug.Log("_Color_Color");
		mesh.renderer.material.SetColor("_Color", Color.red);
		meshHead.renderer.material.SetColor("_Color", Color.red);
		yield return new WaitForSeconds(0.1f);
		mesh.renderer.material.SetColor("_Color", Color.white);
		meshHead.renderer.material.SetColor("_Color", Color.white);
	}
}
