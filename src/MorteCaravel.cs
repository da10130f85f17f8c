/*
 * Counts a ship's hits. Each Dmg stops its iTween motion and removes one vida. At zero, Update
 * reports numero to the BoatManager once (guarded by canDie) and destroys the ship after 3 s.
 * Meanwhile it sinks 8 units per second, tilting toward -25 degrees.
 */
using UnityEngine;

public class MorteCaravel : MonoBehaviour 
{


	public int vida;
	private int originalVida;
	public BoatManager bm;
	public Quaternion originalRot;
	public int numero;
	
	public bool canAfunda = false;
	public bool canDie = true;
	
	void Start () 
	{
		originalVida = vida;
		originalRot = transform.rotation;
	}
	
	void Update () 
	{
		if(vida <= 0 && canDie == true)
		{
			canDie = false;
			Respawn();
			canAfunda = true;
		}
		if(canAfunda == true)
		{
			transform.position -= new Vector3(0,1,0)*Time.deltaTime*8;
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(transform.eulerAngles.x,transform.eulerAngles.y,-25),Time.deltaTime*5);
		}
	}
	
	void Respawn()
	{
		bm.Morreu(numero);
		Destroy(this.gameObject, 3);
	}

	void Dmg()
	{
		iTween.Stop(this.gameObject);
		vida--;
	}
}
