using UnityEngine;
using System.Collections;

public class BoatManager : MonoBehaviour {

	public GameObject caravel;
	//lugar de cada navio, pelo seu numero
	public Transform[] places;

	public void Morreu (int numero) {
		StartCoroutine(NovoNavio(numero));
	}

	// O navio afundado some em 3 s; entao outro toma o seu lugar
	IEnumerator NovoNavio (int numero) {
		yield return new WaitForSeconds(3);
		GameObject navio = Instantiate(caravel, places[numero].position, places[numero].rotation) as GameObject;
		MorteCaravel mc = navio.GetComponent<MorteCaravel>();
		mc.bm = this;
		mc.numero = numero;
	}
}
