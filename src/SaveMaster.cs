/*
 * Writes zero into PlayerPrefs for every saved key that does not exist yet, so later reads always
 * find a value. Keys that already exist are left untouched, which keeps earlier progress. Each
 * stage (Samurai, Space, Pirate) gets a score, five numbered collectibles and a special item flag,
 * plus one PlayerSex key shared by all.
 */
using UnityEngine;
using System.Collections;

public class SaveMaster : MonoBehaviour 
{	
	// Use this for initialization
	IEnumerator Start () 
	{		
		if(!PlayerPrefs.HasKey("PlayerSex"))
		{
			// A fresh install starts at 0 for every key; what each number means is decided by the
			// code that reads it.
			PlayerPrefs.SetInt("PlayerSex",0);
		}
		
		if(!PlayerPrefs.HasKey("SamuraiScore"))
		{
			PlayerPrefs.SetInt("SamuraiScore",0);
		}
		if(!PlayerPrefs.HasKey("SamuraiCollectible1"))
		{
			PlayerPrefs.SetInt("SamuraiCollectible1",0);
		}
		if(!PlayerPrefs.HasKey("SamuraiCollectible2"))
		{
			PlayerPrefs.SetInt("SamuraiCollectible2",0);
		}
		if(!PlayerPrefs.HasKey("SamuraiCollectible3"))
		{
			PlayerPrefs.SetInt("SamuraiCollectible3",0);
		}
		if(!PlayerPrefs.HasKey("SamuraiCollectible4"))
		{
			PlayerPrefs.SetInt("SamuraiCollectible4",0);
		}
		if(!PlayerPrefs.HasKey("SamuraiCollectible5"))
		{
			PlayerPrefs.SetInt("SamuraiCollectible5",0);
		}
		
		// The special item key sits after each stage's five collectibles and follows the same
		// zero-if-missing rule.
		if(!PlayerPrefs.HasKey("SamuraiSpecialItem"))
		{
			PlayerPrefs.SetInt("SamuraiSpecialItem",0);
		}	
		
		if(!PlayerPrefs.HasKey("SpaceScore"))
		{
			PlayerPrefs.SetInt("SpaceScore",0);
		}
		if(!PlayerPrefs.HasKey("SpaceCollectible1"))
		{
			PlayerPrefs.SetInt("SpaceCollectible1",0);
		}
		if(!PlayerPrefs.HasKey("SpaceCollectible2"))
		{
			PlayerPrefs.SetInt("SpaceCollectible2",0);
		}
		if(!PlayerPrefs.HasKey("SpaceCollectible3"))
		{
			PlayerPrefs.SetInt("SpaceCollectible3",0);
		}
		if(!PlayerPrefs.HasKey("SpaceCollectible4"))
		{
			PlayerPrefs.SetInt("SpaceCollectible4",0);
		}
		if(!PlayerPrefs.HasKey("SpaceCollectible5"))
		{
			PlayerPrefs.SetInt("SpaceCollectible5",0);
		}		
		if(!PlayerPrefs.HasKey("SpaceSpecialItem"))
		{
			PlayerPrefs.SetInt("SpaceSpecialItem",0);
		}
		
		if(!PlayerPrefs.HasKey("PirateScore"))
		{
			PlayerPrefs.SetInt("PirateScore",0);
		}
		if(!PlayerPrefs.HasKey("PirateCollectible1"))
		{
			PlayerPrefs.SetInt("PirateCollectible1",0);
		}
		if(!PlayerPrefs.HasKey("PirateCollectible2"))
		{
			PlayerPrefs.SetInt("PirateCollectible2",0);
		}
		if(!PlayerPrefs.HasKey("PirateCollectible3"))
		{
			PlayerPrefs.SetInt("PirateCollectible3",0);
		}
		if(!PlayerPrefs.HasKey("PirateCollectible4"))
		{
			PlayerPrefs.SetInt("PirateCollectible4",0);
		}
		if(!PlayerPrefs.HasKey("PirateCollectible5"))
		{
			PlayerPrefs.SetInt("PirateCollectible5",0);
		}		
		if(!PlayerPrefs.HasKey("PirateSpecialItem"))
		{
			PlayerPrefs.SetInt("PirateSpecialItem",0);
		}
		// All writes happen before this yield, in the first frame of Start; the zero-second wait
		// only delays the end of the coroutine and holds no write back.
		yield return new WaitForSeconds(0);
	}	
	// Update is called once per frame
	void Update () 
	{
	}
}
