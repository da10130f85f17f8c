/*
 * Breaks a crate when a weapon trigger touches it. A melee hit counts only while the weapon's root
 * Movement reports ataking, and a ranged hit always counts. Breaking spawns a particle effect and
 * either coins or a heart, then destroys the crate.
 */
using UnityEngine;
using System.Collections;

public class BreakBox : MonoBehaviour 
{
	public GameObject partyBreak;
	public GameObject coins;
	public GameObject heart;
	/// <summary>
	/// Set before the coroutine starts, so a second trigger cannot spawn another drop.
	/// </summary>
	private bool broken;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag)
		{
		case "MeleeWeapon":
			if(other.gameObject.transform.root.GetComponent<Movement>().ataking == true && broken == false)
			{
				broken = true;
				StartCoroutine(breakMe());
			}
			break;
		case "RangedWeapon":
			if(broken == false)
			{
				broken = true;
				StartCoroutine(breakMe());
			}
			break;
		}
	}
	
	IEnumerator breakMe()
	{
		Instantiate(partyBreak,gameObject.transform.position,partyBreak.transform.rotation);
		
		// The integer Random.Range excludes its maximum, so rand is 0 to 99 and 0 to 49 gives
		// coins, an even 50% split.
		int rand = Random.Range(0,100);
		if(rand>=0 && rand<50)
		{
			Instantiate(coins,new Vector3(gameObject.transform.position.x,transform.position.y+1,transform.position.z),coins.transform.rotation);
		}
		else
		{
			Instantiate(heart,new Vector3(gameObject.transform.position.x,transform.position.y+0.5f,transform.position.z),heart.transform.rotation);
		}
		
		yield return new WaitForSeconds(0);
		
		Destroy(gameObject);
	}
}
