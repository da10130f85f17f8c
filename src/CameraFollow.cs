/*
 * Keeps this object at the offset from the tagged Player that it had at Start, so it moves with
 * the player every frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private Transform player;
	private Vector3 offset;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		offset = transform.position - player.position;
	}

	void Update () {
		transform.position = player.position + offset;
	}
}
