/*
 * Raises the shield to world height 5 and lowers it back to the height recorded in Start, playing
 * this object's audio each time. Both moves take half a second.
 */
using UnityEngine;

public class RiseShield : MonoBehaviour 
{
	public GameObject shield;
	private float y;
	// Use this for initialization
	void Start () 
	{
		y = shield.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void upShield()
	{
		audio.Play();
		iTween.MoveTo(shield.gameObject,iTween.Hash("y",5f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	
	public void downShield()
	{
		audio.Play();
		iTween.MoveTo(shield.gameObject,iTween.Hash("y",y,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
}
