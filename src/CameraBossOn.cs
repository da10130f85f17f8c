/*
 * Plays a boss entrance by flying the boss camera with iTween while player control is off. Each
 * stage entry saves the camera's start position, moves to pos1, and chains later steps through
 * iTween oncomplete callbacks, which reach methods on this object by string name. The steps reveal
 * enemies or the boss, spawn particles and switch the "Soundtrack" object to boss music. Every
 * chain ends by returning to the saved position, giving control back and deactivating this camera.
 */
using UnityEngine;
using System.Collections;

public class CameraBossOn : MonoBehaviour 
{
	public Camera mainCam;

	public GameObject samuraiEnemyRange1;
	public GameObject samuraiEnemyRange2;
	public GameObject samuraiBoss;
	public GameObject particleEnemySamurai;
	public GameObject particleBossSamurai;
	public Transform pos1;
	public Transform pos2;
	public Transform pos3;

	public GameObject spaceBoss;
	public GameObject spaceShipEmpty;

	public GameObject pirateBoss;
	public GameObject particlePirateBoss;

	/// <summary>
	/// Set by each goCamera entry before its first move; cameraGoBack returns here, so it depends
	/// on one of those entries having run first.
	/// </summary>
	private Vector3 posIni;

	public GameObject door1;
	public GameObject door2;

	public GameObject player;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void goCameraPirate()
	{
		player.GetComponent<Movement>().isControllable = false;
		posIni = gameObject.transform.position;
		// The oncomplete strings have to match method names on this object exactly, or the chain
		// does not continue.
		iTween.MoveTo(gameObject, iTween.Hash("position",pos1.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","instPirateBoss"));
	}
	
	public IEnumerator instPirateBoss()
	{
		GameObject.Find("Soundtrack").GetComponent<WaitToStartSound>().playBoss();
		// The music switches a second before the boss appears, and the half-second wait after the
		// particles holds the shot before the camera returns.
		yield return new WaitForSeconds(1);
		pirateBoss.SetActive(true);
		Instantiate(particlePirateBoss,new Vector3(pirateBoss.transform.position.x,pirateBoss.transform.position.y-0.1f,pirateBoss.transform.position.z),particlePirateBoss.transform.rotation);
		yield return new WaitForSeconds(0.5f);
		cameraGoBack();
	}
	
	public void goCameraSpace()
	{
		player.GetComponent<Movement>().isControllable = false;
		posIni = gameObject.transform.position;
		iTween.MoveTo(gameObject, iTween.Hash("position",pos1.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","instSpaceShip"));
	}
	
	public IEnumerator instSpaceShip()
	{
		spaceShipEmpty.SetActive(true);
		GameObject.Find("Soundtrack").GetComponent<WaitToStartSound>().playBoss();
		// The ship's tween calls cameraGoBack after 3 seconds, while this coroutine swaps the ship
		// for spaceBoss at 3.5 seconds, once the camera has already started back.
		iTween.MoveTo(spaceShipEmpty.gameObject, iTween.Hash("y",5.10979f,"time",3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","cameraGoBack"));
		yield return new WaitForSeconds(3.5f);
		spaceShipEmpty.SetActive(false);
		spaceBoss.SetActive(true);
	}
	
	public void goCameraSamurai()
	{
		player.GetComponent<Movement>().isControllable = false;
		posIni = gameObject.transform.position;
		// The samurai path visits pos1, pos2 and pos3 in turn, revealing one ranged enemy at each
		// of the first two and the boss at the third.
		iTween.MoveTo(gameObject, iTween.Hash("position",pos1.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","instEnemy1Samurai"));
	}
	
	public IEnumerator instEnemy1Samurai()
	{
		samuraiEnemyRange1.SetActive(true);
		Instantiate(particleEnemySamurai,new Vector3(samuraiEnemyRange1.transform.position.x,samuraiEnemyRange1.transform.position.y-0.2f,samuraiEnemyRange1.transform.position.z),particleEnemySamurai.transform.rotation);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(gameObject, iTween.Hash("position",pos2.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","instEnemy2Samurai"));
	}
	
	public IEnumerator instEnemy2Samurai()
	{
		samuraiEnemyRange2.SetActive(true);
		Instantiate(particleEnemySamurai,new Vector3(samuraiEnemyRange2.transform.position.x,samuraiEnemyRange2.transform.position.y-0.2f,samuraiEnemyRange2.transform.position.z),particleEnemySamurai.transform.rotation);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(gameObject, iTween.Hash("position",pos3.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","instBossSamurai"));
	}
	
	public IEnumerator instBossSamurai()
	{
		// Both doors open before the boss music starts and the boss appears.
		door1.GetComponent<JapaneseDoor>().OpenDoors();
		door2.GetComponent<JapaneseDoor>().OpenDoors();
		
		GameObject.Find("Soundtrack").GetComponent<WaitToStartSound>().playBoss();

		yield return new WaitForSeconds(0.5f);
		samuraiBoss.SetActive(true);
		Instantiate(particleBossSamurai,new Vector3(samuraiBoss.transform.position.x,samuraiBoss.transform.position.y-0.5f,samuraiBoss.transform.position.z),particleBossSamurai.transform.rotation);
		yield return new WaitForSeconds(1);
		// The camera is already at pos3, so this tween moves nothing and only acts as a one-second
		// hold before cameraGoBack.
		iTween.MoveTo(gameObject, iTween.Hash("position",pos3.position,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","cameraGoBack"));
	}
	
	public void cameraGoBack()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",posIni,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","cameraOff"));
	}
	
	public void cameraOff()
	{
		player.GetComponent<Movement>().isControllable = true;
		// Deactivates the boss camera itself; SpawnBoss activates it again before starting a
		// sequence.
		gameObject.SetActive(false);
	}
}
