/*
 * Maps each value of the Enemies enum to one prefab field assigned in the Inspector, and clones
 * that prefab at a given position and rotation through InstantiateEnemy. Callers get the new
 * GameObject back, or null when the type matches no case.
 */
using UnityEngine;

public class EnemyHelper : MonoBehaviour {

	public GameObject alienBoss;
	public GameObject alienEnemy;
	public GameObject alienRobot;
	
	public GameObject pirateBoss;
	public GameObject pirateCanon;
	public GameObject pirateEnemy;
	
	public GameObject samuraiBoss;
	public GameObject samuraiEnemyBlue;
	public GameObject samuraiEnemyRed;
	
	/// <summary>
	/// Member order sets the integer values that Unity serializes for the enemy field, so
	/// reordering changes which enemy saved scenes select.
	/// </summary>
	public enum Enemies{
		AlienBoss,
		AlienEnemy,
		AlienRobot,
		
		PirateBoss,
		PirateCanon,
		PirateEnemy,
		
		SamuraiBoss,
		SamuraiEnemyBlue,
		SamuraiEnemyRed
	}
	
	public Enemies enemy;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Each case clones its own prefab field, so an enum member and its field must stay paired. A
	/// member with no case falls to default, which logs and returns null.
	/// </summary>
	public GameObject InstantiateEnemy(Enemies type, Vector3 pos, Quaternion rot){
		
		switch(type){
		case Enemies.AlienBoss:
			return Instantiate(alienBoss, pos, rot) as GameObject;
		case Enemies.AlienEnemy:
			return Instantiate(alienEnemy, pos, rot) as GameObject;
		case Enemies.AlienRobot:
			return Instantiate(alienRobot, pos, rot) as GameObject;
			
		case Enemies.PirateBoss:
			return Instantiate(pirateBoss, pos, rot) as GameObject;
		case Enemies.PirateCanon:
			return Instantiate(pirateCanon, pos, rot) as GameObject;
		case Enemies.PirateEnemy:
			return Instantiate(pirateEnemy, pos, rot) as GameObject;
			
		case Enemies.SamuraiBoss:
			return Instantiate(samuraiBoss, pos, rot) as GameObject;
		case Enemies.SamuraiEnemyBlue:
			return Instantiate(samuraiEnemyBlue, pos, rot) as GameObject;
		case Enemies.SamuraiEnemyRed:
			return Instantiate(samuraiEnemyRed, pos, rot) as GameObject;
			
		default:
			Debug.Log("Problema na criacao de inimigos");
			return null;
		}
	}
}
