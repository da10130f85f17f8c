using UnityEngine;
using System.Collections;

public class Trail : MonoBehaviour {

	public Color cor = Color.white;
	public float tempo = 0.3f;

	// Mostra o rastro do golpe na sua cor
	void SetCor () {
		renderer.material.color = cor;
		renderer.enabled = true;
		StopCoroutine("Esconde");
		StartCoroutine("Esconde");
	}

	IEnumerator Esconde () {
		yield return new WaitForSeconds(tempo);
		renderer.enabled = false;
	}
}
