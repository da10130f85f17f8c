/*
 * Drives a character that walks toward the player with a CharacterController and plays a run or
 * damage animation on the child object son. A melee weapon hit knocks it back and pauses the chase
 * for the length of the damage clip.
 */
using UnityEngine;
using System.Collections;

public class Teste1 : MonoBehaviour 
{
	public GameObject player;
	public GameObject son;
	public AnimationClip damage;
	public bool run;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Movement happens before LookAt, so each frame steps along the facing set on the previous
		// frame.
		if(run == true)
		{
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			GetComponent<CharacterController>().SimpleMove (forward * 1f);
			transform.LookAt(new Vector3(player.transform.position.x,transform.position.y,player.transform.position.z));
			son.animation.CrossFade("run");
		}
		else
		{
			son.animation.CrossFade("damage");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag)
		{
		case "MeleeWeapon":
			run=false;
			Vector3 back = transform.TransformDirection(Vector3.back);
			GetComponent<CharacterController>().SimpleMove (back * 30);
			StartCoroutine(waitDamage());
			break;			
		}
	}
	
	IEnumerator waitDamage()
	{
		// damage.length is in seconds, so the chase resumes when one play of the damage clip would
		// end.
		yield return new WaitForSeconds(damage.length);
		run=true;		
	}
}
