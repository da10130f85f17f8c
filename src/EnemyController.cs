/*
 * Drives one enemy as a small state machine. Update moves the father object's CharacterController
 * toward the player while running, or toward a random nearby point while wandering, and kills the
 * enemy once life reaches zero. Weapon triggers subtract damage, flash the meshes red and briefly
 * set the hurt state. Timing is chained through coroutines: startRun leads to runTime, whose
 * stopChasing timer returns to idle and calls startRun again, so chasing repeats in cycles.
 * startAttack and startAttack_L reroll until a chance check passes, and the public ...Time methods
 * set the state directly.
 */
using UnityEngine;
using System.Collections;


public class EnemyController : MonoBehaviour {

	public int life = 100;
	GameObject player;
	/// <summary>
	/// The object that is actually moved, turned and destroyed; it needs a CharacterController,
	/// which is fetched each time it is used.
	/// </summary>
	public GameObject father;
	public GameObject areaAttack;
	public GameObject mesh;
	public GameObject meshHead;
	public float backForce = 20f; 

	public GameObject partReceiveDmg;
	public GameObject partDeath;
	
	/// <summary>
	/// Threshold for the 0-99 roll in both attack checks; a roll passes when it is at most this
	/// value, so 30 gives 31 passing outcomes out of 100.
	/// </summary>
	public int porcentagemParaIniciarAtk;
	public int porcentagemParaIniciarRun;

	enum EnemyState{
		idle,run,atk,receiveDmg,walkAround,atk_L
	}

	EnemyState enemySt;
	
	/// <summary>
	/// While false, Update stops the audio every frame, so the looping attack sound plays only
	/// while this is true.
	/// </summary>
	public bool attackTime;
	public GameObject walkAroundHelper;
	Vector3 posToWalkAround = Vector3.zero;
	public GameObject coins;
	Animator anim;
	GameObject helper;
	public float secWaitToRun = 3f;

	public float secWaitToAtk = 1.5f;

	public GameObject spawFather;

	//dmg individual para cada tipo de arma
	public int receiveDmgMelee = 5;
	public int receiveDmgRange = 10;


	public float secStopChase = 3f;

	//sons alternativos referentes ao tipo do inimigo
	public bool isPirate;
	public bool isSamurai;
	public bool isSpace;

	void Start () {
	
		anim = gameObject.GetComponent<Animator>();

		player = GameObject.FindGameObjectWithTag("Player");
		enemySt = EnemyState.idle;
		// Removes the enemy after 20 seconds whether or not it has died.
		Destroy(gameObject,20f);
	}
	
	// Update is called once per frame
	void Update () {
		if(enemySt == EnemyState.run){

			anim.SetBool("Run",true);
			// Moves at unit speed along the father's current forward, then turns toward the player
			// at the father's own height so it stays level.
			Vector3 forward = father.transform.TransformDirection(Vector3.forward);
			father.GetComponent<CharacterController>().SimpleMove(forward * 1);
			father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));


		}else if(enemySt == EnemyState.walkAround){
			
			anim.SetBool("Run",true);
			Vector3 forward = father.transform.TransformDirection(Vector3.forward);
			father.GetComponent<CharacterController>().SimpleMove(forward * 0.5f);
			father.transform.LookAt(new Vector3(posToWalkAround.x, father.transform.position.y, posToWalkAround.z));
			// The target was taken at the father's height, so coming within 1 unit ends the
			// wander, waits secWaitToRun and then runs.
			if(Vector3.Distance(father.transform.position,posToWalkAround) < 1f){
				enemySt = EnemyState.idle;
				anim.SetBool("Run",false);
				anim.SetBool("Idle",true);
				StartCoroutine(startRun(secWaitToRun));
				Destroy(helper);
			}
		}

		// Checked every frame rather than at the hit; spawns the death effect and coins 1.5 units
		// above the father.
		if(life <= 0){
			Instantiate(partDeath, father.transform.position,father.transform.rotation);
			Instantiate(coins, new Vector3(father.transform.position.x,father.transform.position.y + 1.5f,father.transform.position.z),father.transform.rotation);
			Destroy(father);
			// Optional; when set, its SpawnPoint is told that one enemy is gone.
			if(spawFather){
				spawFather.GetComponent<SpawnPoint>().reduceEnemys();
			}
		}
		
		if(!attackTime){
			audio.Stop();
		}

		// While airborne, adds a small downward move scaled by frame time so the enemy settles
		// onto the ground.
		if(!father.GetComponent<CharacterController>().isGrounded){
			Vector3 forward = father.transform.TransformDirection(Vector3.down);
			father.GetComponent<CharacterController>().SimpleMove(forward * 20 * Time.deltaTime);
		}
	}
	

	
	void OnTriggerEnter(Collider other){
		switch(other.tag){
			
		case "MeleeWeapon":
			// Melee contact counts only while the player's Movement reports an attack in progress,
			// so touching the weapon alone does no damage.
			if(player.GetComponent<Movement>().ataking){
				ApplyDamage();
			}
			break;
			
		case "RangedWeapon":
			// The projectile is destroyed on impact so it cannot hit again.
			Destroy(other.gameObject);
			ApplyDamageRange();
			break;
		case "WalkAround":
			
			// Touching a wander marker ends the wander early and consumes the marker, then running
			// starts after secWaitToRun.
			enemySt = EnemyState.idle;
			StartCoroutine(startRun(secWaitToRun));
			
			Destroy(other.gameObject);
			break;
		}
	}

	void ApplyDamage(){
		StartCoroutine(ChangeShaderTint());
	}
	void ApplyDamageRange(){
		StartCoroutine(ChangeShaderTintRange());
	}

	IEnumerator ChangeShaderTintRange() {
		
		
		// Subtracts receiveDmgRange and keeps the red tint for 0.1 seconds; waitDamage runs
		// alongside and clears the hurt state after the same delay.
		enemySt = EnemyState.receiveDmg;
		anim.SetBool("Dmg",true);
		mesh.renderer.material.SetColor("_Color", Color.red);
		meshHead.renderer.material.SetColor("_Color", Color.red);
		life -= receiveDmgRange;
		StartCoroutine(waitDamage());
		yield return new WaitForSeconds(0.1f);
		mesh.renderer.material.SetColor("_Color", Color.white);
		meshHead.renderer.material.SetColor("_Color", Color.white);
		//an object that indicates a little bit of blood where the enemy have been hit
		Instantiate(partReceiveDmg,new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z),partReceiveDmg.transform.rotation);
	
	}

	IEnumerator ChangeShaderTint() {

		// Knockback: Move is not scaled by frame time, so the enemy is shifted backForce units
		// along the player's facing in one step, 20 units with the default.
		Vector3 forward = player.transform.TransformDirection(Vector3.forward);
		father.GetComponent<CharacterController>().Move(forward * backForce);
		enemySt = EnemyState.receiveDmg;
		anim.SetBool("Dmg",true);
		mesh.renderer.material.SetColor("_Color", Color.red);
		meshHead.renderer.material.SetColor("_Color", Color.red);
		life -= receiveDmgMelee;
		StartCoroutine(waitDamage());
		yield return new WaitForSeconds(0.1f);
		mesh.renderer.material.SetColor("_Color", Color.white);
		meshHead.renderer.material.SetColor("_Color", Color.white);
		GameObject party = Instantiate(partReceiveDmg,new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z),transform.rotation) as GameObject;
		// Parenting the effect to father makes it follow the enemy as it moves.
		party.transform.parent = father.transform;
	
	}

	/// <summary>
	/// Ends the hurt state 0.1 seconds after a hit and hands control to the area attack's sendRun
	/// coroutine, run on this component.
	/// </summary>
	IEnumerator waitDamage(){
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("Dmg",false);
		enemySt = EnemyState.idle;
		StartCoroutine(areaAttack.GetComponent<EnemyAttack>().sendRun());
	}


	public IEnumerator stopAtk(){

		// One second after an attack, returns to idle and schedules a run almost at once, after
		// 0.01 seconds.
		yield return new WaitForSeconds(1f);
		StartCoroutine(startRun(0.01f));
		anim.SetBool("Idle",true);
		anim.SetBool("Atk",false);
		enemySt = EnemyState.idle;
	}

	/// <summary>
	/// Waits a type-specific delay where the first set flag wins (pirate and samurai 0.1 s, space
	/// 0.5 s, none only the initial zero wait), then loops the audio.
	/// </summary>
	IEnumerator playSound(){
		yield return new WaitForSeconds(0);
		if(isPirate){
			yield return new WaitForSeconds(0.1f);
		}else if(isSamurai){
			yield return new WaitForSeconds(0.1f);
		}else if(isSpace){
			yield return new WaitForSeconds(0.5f);
		}
		audio.loop = true;
		audio.Play();
	}
	public void atkTime(){
		
		attackTime = true;
		enemySt = EnemyState.atk;
	}

	public void atk_LTime(){
		attackTime = true;
		enemySt = EnemyState.atk_L;

	}

	public void idleTime(){

		audio.Stop();
		attackTime = false;
		anim.SetBool("Run",false);
		anim.SetBool("Idle",true);
		anim.SetBool("Atk",false);
		anim.SetBool("Atk_Lunge",false);
		enemySt = EnemyState.idle;
	}
	public void runTime(){

		attackTime = false;
		enemySt = EnemyState.run;
		// Restarting the timer by name gives each call a fresh secStopChase; stopping by name
		// works only because the coroutine is also started by name.
		StopCoroutine("stopChasing");
		StartCoroutine("stopChasing");
	}
		

	public void receiveDmgTime(){
		
		attackTime = false;
		enemySt = EnemyState.receiveDmg;
		
		
	}

	/// <summary>
	/// Delayed entry into running; with stopChasing it forms a cycle of chasing for secStopChase,
	/// idling for secWaitToRun, then chasing again.
	/// </summary>
	public IEnumerator startRun(float waitTime){
		
		yield return new WaitForSeconds(waitTime);
		calcPerStartRun(waitTime);
	}

	public void calcPerStartRun(float waitTime){
		
		runTime();
	
	}

	public IEnumerator stopChasing(){
		
		yield return new WaitForSeconds(secStopChase);
		enemySt = EnemyState.idle;
		anim.SetBool("Run",false);
		anim.SetBool("Idle",true);
		StartCoroutine(startRun(secWaitToRun));
	
	}

	/// <summary>
	/// Picks one of four diagonal directions with equal chance and an offset of 1 to 1.5 units on
	/// each axis; for example, with the father at (0,0,0), roll 30 and offsets 1.2 and 1.4, the
	/// target is (-1.2,0,1.4).
	/// </summary>
	public void walkAround(){

		float offsetX = Random.Range(1f,1.5f);
		float offsetZ = Random.Range(1f,1.5f);
		int randomChance = Random.Range(0,100);
		if(randomChance >= 0 && randomChance < 25){
			posToWalkAround = new Vector3(father.transform.position.x + offsetX, father.transform.position.y, father.transform.position.z + offsetZ);

		}else if(randomChance >= 25 && randomChance < 50){

			posToWalkAround = new Vector3(father.transform.position.x - offsetX, father.transform.position.y, father.transform.position.z + offsetZ);

		}else if(randomChance >= 50 && randomChance < 75){

			posToWalkAround = new Vector3(father.transform.position.x + offsetX, father.transform.position.y, father.transform.position.z - offsetZ);

		}else{
			posToWalkAround = new Vector3(father.transform.position.x - offsetX, father.transform.position.y, father.transform.position.z - offsetZ);

		}

		// The marker is kept in helper so that arriving at the point can destroy it.
		helper = Instantiate(walkAroundHelper, posToWalkAround, walkAroundHelper.transform.rotation) as GameObject;
		enemySt = EnemyState.walkAround;
	}

	/// <summary>
	/// A failed roll schedules the same wait again, so an attack starts after a random number of
	/// waitTime periods.
	/// </summary>
	public IEnumerator startAttack(float waitTime){
		yield return new WaitForSeconds(waitTime);
		calcPerStartAtk(waitTime);
	}

	public IEnumerator startAttack_L(float waitTime){
		yield return new WaitForSeconds(waitTime);
		calcPerStartAtk_L(waitTime);
	}


	/// <summary>
	/// Same roll and threshold as calcPerStartAtk, but starts the lunge animation instead.
	/// </summary>
	public void calcPerStartAtk_L(float waitTime){

		int random = Random.Range(0,100);
		// Turns to face the player on every roll, whether or not it passes.
		father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
		if(random >= 0 && random <= porcentagemParaIniciarAtk){
			
			atkTime();
			
			anim.SetBool("Atk_Lunge",true);
			anim.SetBool("Run",false);
			StartCoroutine(playSound());
			
		}else{
			
			StartCoroutine(startAttack_L(waitTime));
			
		}

	}
	public void calcPerStartAtk(float waitTime){

		int random = Random.Range(0,100);
		father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
		if(random >= 0 && random <= porcentagemParaIniciarAtk){
			
			atkTime();
			
			anim.SetBool("Atk",true);
			anim.SetBool("Run",false);
			StartCoroutine(playSound());
			
		}else{
			
			StartCoroutine(startAttack(waitTime));
			
		}
	}

	
	

}
