/*
 * Fades planeCommand in or out over one second, and fire spawns bulletShoot at pivotCannon's
 * position and rotation. Nothing in this class calls these methods, so other code has to trigger
 * them.
 */
using UnityEngine;

public class ShootSpaceCanon : MonoBehaviour 
{
	public GameObject bulletShoot;
	public GameObject cannonParticle;
	public GameObject planeCommand;
	public float timeBetweenShoot;
	public GameObject pivotCannon;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void enablePlaneCommand()
	{
		iTween.FadeTo(planeCommand.gameObject,iTween.Hash("alpha",1,"time",1f));
	}
	
	public void disablePlaneCommand()
	{
		iTween.FadeTo(planeCommand.gameObject,iTween.Hash("alpha",0,"time",1f));
	}
	
	public void fire()
	{
		Instantiate(bulletShoot,pivotCannon.transform.position,pivotCannon.transform.rotation);
	}
}
