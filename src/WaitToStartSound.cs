/*
 * Starts the stage music 0.2 seconds after start and switches the same AudioSource to the boss
 * clip when playBoss is called.
 */
using UnityEngine;
using System.Collections;

public class WaitToStartSound : MonoBehaviour 
{
	public AudioClip scene;
	public AudioClip sceneBoss;
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(0.2f);
		audio.clip = scene;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void playSound()
	{
		// Replays whatever clip is currently set.
		audio.Play();
	}
	
	public void playBoss()
	{
		audio.clip=sceneBoss;
		audio.Play();
	}
}
