/*
 * Drives a boss through a small state machine. Update plays the animation for the current state
 * and, in the run state, walks the parent object toward the player, while coroutines change the
 * state over time. A melee trigger sets the attack state through makeMeleeAtk. When the player
 * leaves that trigger, makeDecisions waits, then rolls between chasing and a ranged attack chosen
 * by kindOfBoss, and resetRange loops back into makeDecisions after the attack animation. Player
 * weapon hits lower life through a short red-tint coroutine, and Update handles death once life
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class BossController : MonoBehaviour {
	 
	
	/* AA      propriedades de dependências                AA */
	
	public GameObject father;
	
	public GameObject bossHead;
	public GameObject bossBody;
	
	public GameObject bossTeleportArea;
	
	public GameObject meleeWeapon;
	public GameObject rangeWeapon;
	public GameObject pivotWeapon;
	public GameObject arrow;

	/* particulas */
	public GameObject particleRangeShot;
	public GameObject particleTeleport;
	public GameObject particleDmg;
	public GameObject particleHit;
	public GameObject particleDeath;
	
	/* AA       propriedades de controle       AA */
	
	public bool isAtk;

	/// <summary>
	/// Read by Update every frame. Only makeMeleeAtk and the coroutines change it, and Start begins
	/// in run.
	/// </summary>
	private BossState bossSt;
	private GameObject player;

	public GameObject dropItem;
	
	/* AA          propriedades de configuração             AA */
	public int kindOfBoss = 1; /* caso seja "1" Samurai; caso seja "2" Chinês; caso "3" Pirata [teste]*/

	/// <summary>
	/// Seconds makeDecisions stays idle before it rolls.
	/// </summary>
	public float timeToMakeDecisions = 1.0f;
	/// <summary>
	/// Threshold on a roll of 0 to 99. Rolls up to and including this value chase, so 50 gives 51
	/// chances in 100 to chase and 49 to attack at range.
	/// </summary>
	public int decisionMelee = 50;
	
	public int life = 100;
	
	public int dmgMelee = 5;
	public int dmgRange = 2;
	public int dmgCannonSpace = 4;
	
	/// <summary>
	/// Lets the death branch run once, because Update can run again before the deferred Destroy
	/// removes the object.
	/// </summary>
	private bool imDead = false;
	public GameObject particleProvokeSamurai;
	public GameObject dropItemPoint;
	
	/* sonoplastia*/
	public AudioClip dmgSound;
	public AudioClip provokeSound;
	
	enum BossState {idle, run, atkMelee, atkRange, provoke};
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		bossSt = BossState.run;
	}
	
	// Update is called once per frame
	void Update () {
		if(life <= 0 && !imDead){	
			imDead = true;
			StopAllCoroutines ();
			isAtk = false;
			// Drop point is the root object's position lowered by 0.3 on y. The root is destroyed,
			// not just this object.
			Vector3 posDropItem = new Vector3(transform.root.transform.position.x, transform.root.position.y-0.3f , transform.root.transform.position.z);			
			Instantiate(dropItem, posDropItem, dropItem.transform.rotation);
			Instantiate(particleDeath, posDropItem, particleDeath.transform.rotation);
			Destroy(transform.root.gameObject);		
		}
		
		// isAtk is true only in the melee state, and every other branch clears it.
		if(bossSt == BossState.atkMelee){
			isAtk = true;
			animation.Play ("attack_melee");
		}else if(bossSt == BossState.atkRange){
			isAtk = false;
			if(kindOfBoss == 3){
				animation.Play ("attack_bomb");
			}else{
				animation.Play ("attack");
			}
			
		}else if(bossSt == BossState.idle){
			isAtk = false;
			animation.PlayQueued ("idle");
		}else if(bossSt == BossState.run){
			isAtk = false;
			// Movement is applied to father, which is also turned to face the player at its own
			// height so the chase stays level. The forward vector is taken before this frame's
			// LookAt.
			Vector3 forw = father.transform.TransformDirection(Vector3.forward);
			father.GetComponent<CharacterController>().SimpleMove(forw *1.0f);
			father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
			animation.Play (  "walk");
		}else if(bossSt == BossState.provoke){
			isAtk = false;
			Debug.Log("Provocando");
					
		}
	}

	
	void  OnTriggerEnter (Collider other){
		switch(other.tag){
			case "MeleeWeapon":
				// A melee weapon contact deals damage only while the player's Movement reports an
				// attack.
				if(player.GetComponent<Movement>().ataking){
					ApplyDamage(0);
				}
				break;
				
			case "RangedWeapon":
				ApplyDamage(1);
				break;
				
			default:
				break;
			}
		
	}
	
	/// <summary>
	/// id selects the damage field in ChangeShaderTint: 0 is melee, 1 is range, 2 is cannon.
	/// </summary>
	void ApplyDamage ( int id  ){
		StartCoroutine(ChangeShaderTint(id));
		
	}
	
	void ApplyDamageSpace ( ){
		StartCoroutine(ChangeShaderTintSpace());
		
	}
	
	/// <summary>
	/// Life drops at once and the tint resets after 0.1 seconds. Unlike ChangeShaderTint, no sound
	/// is played.
	/// </summary>
	IEnumerator ChangeShaderTintSpace (){
		bossBody.renderer.material.SetColor("_Color", Color.red);
		bossHead.renderer.material.SetColor("_Color", Color.red);
		
		life = life - dmgCannonSpace;
		
		yield return new WaitForSeconds(0.1f);
		
		bossBody.renderer.material.SetColor("_Color", Color.white);
		bossHead.renderer.material.SetColor("_Color", Color.white);
		Instantiate(particleDmg, transform.position, transform.rotation);
	}
	
	/// <summary>
	/// Example: life 100 after three melee hits at 5 is 85. Death is checked in Update, not here.
	/// An id outside 0 to 2 flashes red without lowering life.
	/// </summary>
	IEnumerator ChangeShaderTint ( int id  ){
		bossBody.renderer.material.SetColor("_Color", Color.red);
		bossHead.renderer.material.SetColor("_Color", Color.red);
		
		audio.clip = dmgSound;
		audio.Play();
		
		if(id == 0){
			life = life - dmgMelee;
		}else if(id == 1){
			life = life - dmgRange;
		}else if (id == 2){
			life = life - dmgCannonSpace;
		}

		yield return new WaitForSeconds(0.1f);
		
		bossBody.renderer.material.SetColor("_Color", Color.white);
		bossHead.renderer.material.SetColor("_Color", Color.white);
		
		Instantiate(particleDmg, transform.position, transform.rotation);
	}
	 
	public IEnumerator makeDecisions () {
		// Idle is set first so Update queues the idle clip during the wait. For a kind other than
		// 1 or 3, a ranged roll leaves the boss idle.
		bossSt = BossState.idle;
		yield return new WaitForSeconds(timeToMakeDecisions);
		int decision = Random.Range(0, 100);
		if((decision >= 0) && (decision <= decisionMelee)){
			bossSt = BossState.run;
		}else {
			if(kindOfBoss == 1){
				StartCoroutine(makeRangeAtkSamurai());		
			}else if(kindOfBoss == 3) {
				StartCoroutine(makeRangeAtkPirate());
			}/* id boss */
			
		}
	}
	
	public IEnumerator makeRangeAtkPirate () {
		yield return new WaitForSeconds(0);
		// Faces the player before reading forward, so the launch force points at the player. The
		// force is applied only after the 0.2 second wait.
		father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y , player.transform.position.z));
		Vector3 forw = father.transform.TransformDirection(Vector3.forward);

		GameObject arrowInstantiated = Instantiate(arrow, pivotWeapon.transform.position,pivotWeapon.transform.rotation) as GameObject;
		
		bossSt = BossState.atkRange;
		
		yield return new WaitForSeconds(0.2f);
		
		float dist = Vector3.Distance (player.transform.position, transform.position);
		Debug.Log("Oia a distancia de eu po preie "+dist);
		int randForce = Random.Range(0,100);
		// Distance is measured from this object, not father. At 4 or more the bomb gets a strong
		// upward push and a forward force of 100 to 199 (a roll of 30 gives 130). Closer in, it
		// gets a fixed short lob.
		if(dist >= 4){				
			arrowInstantiated.GetComponent<Rigidbody>().AddForce( Vector3.up*400 );
			arrowInstantiated.GetComponent<Rigidbody>().AddForce( forw*(randForce+100));			
		}else{	
			arrowInstantiated.GetComponent<Rigidbody>().AddForce( Vector3.up*150 );
			arrowInstantiated.GetComponent<Rigidbody>().AddForce( forw*(50));			
		}
		
		
		StartCoroutine(resetRange());
	}
	
	public IEnumerator makeRangeAtkSamurai () {
		
		Instantiate(particleTeleport, father.transform.position, father.transform.rotation);
		
		yield return new WaitForSeconds(0.1f);

		// Parks father at (100,100,100) between the two teleport effects, so the boss is out of
		// the scene until it lands.
		father.transform.position = new Vector3(100,100,100);
		
		Vector3 newPos = Vector3.zero;
		// Offsets run from 0 to half the box size on each axis, and randomChance picks their
		// signs. Example: with size.x 10, randX is 0 to 5, and a roll of 25 to 49 adds it to x and
		// subtracts randZ from z.
		float randX = Random.Range(0,bossTeleportArea.GetComponent<BoxCollider>().size.x/2);
		float randZ = Random.Range(0,bossTeleportArea.GetComponent<BoxCollider>().size.z/2);
		
		int randomChance = Random.Range(0,100);
		
		
		if(randomChance >= 0 && randomChance < 25){
			randX = bossTeleportArea.transform.position.x - randX;
			randZ = bossTeleportArea.transform.position.z + randZ;			
		}else if(randomChance >= 25 && randomChance < 50){			
			randX = bossTeleportArea.transform.position.x + randX;
			randZ = bossTeleportArea.transform.position.z - randZ;
		}else if(randomChance >= 50 && randomChance < 75){			
			randX = bossTeleportArea.transform.position.x - randX;
			randZ = bossTeleportArea.transform.position.z - randZ;
		}else{			
			randX = bossTeleportArea.transform.position.x + randX;
			randZ = bossTeleportArea.transform.position.z + randZ;
		}
		
		// Landing height is the area's y plus 1.2.
		newPos = new Vector3(randX,bossTeleportArea.transform.position.y+1.2f, randZ);
		
		Instantiate(particleTeleport, newPos, father.transform.rotation);
		
		yield return new WaitForSeconds(0.1f);
		
		father.transform.position = newPos;
		
		yield return new WaitForSeconds(0.5f);
		
		// The shot comes 0.4 seconds after entering atkRange and facing the player. The arrow
		// spawns at the pivot with no force added here.
		bossSt = BossState.atkRange;
		father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
		yield return new WaitForSeconds(0.4f);
		Instantiate(particleRangeShot, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
		Instantiate(arrow, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
		
		StartCoroutine(resetRange());
	}
	
	/// <summary>
	/// Sets provoke, in which Update only logs, then hands control back to makeDecisions.
	/// </summary>
	IEnumerator makeProvoke (){
	
		/* AA        a provocação não fica definida no script dele, mas sim por entidades, que são pais em uma hierarquia
	     * Para conveniência colocamos aqui, mas a definição de qual prefabs que deve usar vai vir de JavaScript		AA  */
		
		bossSt = BossState.provoke;
		
		yield return new WaitForSeconds(0);
		
		StartCoroutine(makeDecisions());
	}
	
	IEnumerator resetRange(){
		// Pirates wait the full bomb clip, and other kinds wait the attack clip minus 0.4 seconds.
		// Only kinds 1 and 3 restart the decision loop.
		if(kindOfBoss == 3){
			yield return new WaitForSeconds(animation["attack_bomb"].length);
		}else{
			yield return new WaitForSeconds(animation["attack"].length-.4f);
		}
		
		
		
		if(kindOfBoss == 1){
			StartCoroutine(makeDecisions());	
		}else if( kindOfBoss == 3 ){
			StartCoroutine(makeDecisions());
		}
	}
	
	/// <summary>
	/// The state stays atkMelee until a coroutine replaces it. For a pirate that is makeProvoke
	/// after the melee clip. For other kinds it is makeDecisions, which starts when the player
	/// leaves the attack trigger.
	/// </summary>
	public void makeMeleeAtk (){
		bossSt = BossState.atkMelee;
		StartCoroutine(callMeleeProvoke());
		
	}
	
	IEnumerator callMeleeProvoke (){
		if(kindOfBoss == 3){
			yield return new WaitForSeconds(animation["attack_melee"].length);
			StartCoroutine(makeProvoke());
		}
		yield return new WaitForSeconds(0);
	}
	
	
}
