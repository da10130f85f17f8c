/*
 * Moves the tagged Player to the destination's position at once, in a coroutine that ends without
 * waiting.
 */
using UnityEngine;
using System.Collections;

public class GoInside : MonoBehaviour {

	public Transform destination;

	public IEnumerator makeTeleport () {
		GameObject.FindGameObjectWithTag("Player").transform.position = destination.position;
		yield break;
	}
}
