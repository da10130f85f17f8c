/*
 * Runs a CharacterController player that, each frame, reads keyboard or on-screen touch input and
 * turns it into a camera-relative direction. It then turns and moves the character, applying its
 * own gravity and buffered jumping. Animator bools drive running, jumping, grounding, two
 * alternating melee attacks queued in listaAtaqs, a timed ranged shot, and picking up and carrying
 * objects on the GrabableStuff layer. Start must run first: it finds the Animator child, takes
 * both weapons from the tagged SceneMaster and picks the sound clips for the chosen character. In
 * Update, ApplyGravity runs before ApplyJumping, so the grounded reset to zero cannot cancel a
 * jump's upward speed on the same frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Movement : MonoBehaviour {

	public Animator anim;
	public AnimatorStateInfo currentState;
	public AnimatorStateInfo ataqLayerState;
	public bool isControllable;
	private bool canFalseAtaqs;
	public KeyCode jumpKey, ataqKey;
	
	private CharacterController cc;
		
	public float moveSpeed;
	public GameObject model;
	public float gravity = 20.0f;
	
	public float h;
	public float v;
	
	private bool canJump = true;
	
	private float lastJumpTime = 0.0f;
	private float lastJumpStartHeight = 0.0f;
	private float lastJumpButtonTime;	
	
	/// <summary>
	/// Minimum gap in seconds between two jumps, and how long a jump press stays buffered waiting
	/// for the character to be grounded.
	/// </summary>
	private float jumpRepeatTime = 0.05f;
	private float jumpTimeout = 0.15f;
	
	public float jumpHeight = 0.5f;
	
	public bool jumping = false;
	public bool jumpingReachedApex = false;
	
	public float verticalSpeed = 0.0f;
	
	public SceneMaster sm;
	
	public GameObject weaponMelee;
	public GameObject weaponRanged;
	
	public bool ataking;
	public float canFalseTime;

	public float canAtackagain;
	public float canAtackAgainTime;
	public bool isPlayingAtaq1;
	public bool isPlayingAtaq2;
	public bool isPlayingEmpty;
	public bool isPlayingShoot;
	/// <summary>
	/// Pending melee presses; Update caps it at two entries and only its count is ever read.
	/// </summary>
	public List<bool> listaAtaqs;
	public bool canReadList;
	public float melee1Time;
	public float melee2Time;
	public bool canGrabAgain = true;
	public bool canShootAgain = true;
	
	public Vector3 aids;
	public Transform bulletPos;
	public GameObject trailWeapon;
	
	public bool hasGrabed;
	public float readTime;
	public bool canAtaqWithKey;
	
	public bool useTouch;
	public Vector2 touchAxis;
	VCAnalogJoystickBase joy;
	VCButtonBase buttonAttack;
	VCButtonBase buttonJump;
	VCButtonBase buttonAction;
	VCButtonBase buttonGrab;
	VCButtonBase buttonRanged;
	
	public AudioClip AUDIO_espadaESPACO;
	public AudioClip AUDIO_espadaPIRATA;
	public AudioClip AUDIO_espadaJAPAO;
	public AudioClip AUDIO_espadaFINAL;
	public AudioClip AUDIO_armaESPACO;
	public AudioClip AUDIO_armaPIRATA;
	public AudioClip AUDIO_armaJAPAO;
	public AudioClip AUDIO_armaFINAL;
	public AudioClip AUDIO_jump;
	public AudioSource audioSource;
	
	/// <summary>
	/// podeComer1 and podeComer2 mark which attack may hand off to the other next, so each attack
	/// chains at most once per queued press.
	/// </summary>
	public bool podeComer1;
	public bool podeComer2;
	
	public GameObject grb;
	public Transform boxGrabPos;

    void Start() {
		
		// When no model is assigned, scans the direct children for an Animator; if several have
		// one, the last match wins.
		if (!model) {
			foreach (Transform t in transform)
			{
				if(t.GetComponent<Animator>()) {
					model = t.gameObject;
					anim = model.GetComponent<Animator>();
				}
			}
		}
		cc = GetComponent<CharacterController>();
		
		sm = GameObject.FindGameObjectWithTag("SceneMaster").GetComponent<SceneMaster>();
		
		weaponMelee = sm.GetMeleeWeapon();
		weaponRanged = sm.GetRangedWeapon();
		
		SetWeaponRender(true, false);
		
		// Gives the ranged weapon the muzzle transform through SendMessage; transform.Find needs a
		// child named Trail here.
		weaponRanged.SendMessage("SetPos", bulletPos);
		trailWeapon = transform.Find("Trail").gameObject;
		
		audioSource = GetComponent<AudioSource>();
		
		// Only these character pairs overwrite the FINAL clips; any other model keeps the clips
		// set on the component.
		if(sm.playerModel == SceneMaster.Characters.Astronaut_Female || sm.playerModel == SceneMaster.Characters.Astronaut_Male) {
			AUDIO_espadaFINAL = AUDIO_espadaESPACO;
			AUDIO_armaFINAL = AUDIO_armaESPACO;
		}
		if(sm.playerModel == SceneMaster.Characters.Ninja_Female || sm.playerModel == SceneMaster.Characters.Samurai_Male) {
			AUDIO_espadaFINAL = AUDIO_espadaJAPAO;
			AUDIO_armaFINAL = AUDIO_armaJAPAO;
		}
		if(sm.playerModel == SceneMaster.Characters.Pirate_Famale || sm.playerModel == SceneMaster.Characters.Pirate_Male) {
			AUDIO_espadaFINAL = AUDIO_espadaPIRATA;
			AUDIO_armaFINAL = AUDIO_armaPIRATA;
		}
    }
	
	/// <summary>
	/// Clears every movement and attack bool and sets Morra; Update keeps clearing them while
	/// isControllable is false. A carried object is dropped first.
	/// </summary>
	public void MORRAAAAAA()
	{
		anim.SetBool("Run", false);
		anim.SetBool("Ataq", false);
		anim.SetBool("Ataq2", false);
		anim.SetBool("Jump", false);
		anim.SetBool("Morra", true);
		
		isControllable = false;
		
		if(grb) {
			Ungrab(grb);
		}
	}
	
	public void VIVAAAAA() {
		anim.SetBool("Morra", false);
		isControllable = true;
		
	}
	
    void Update () {
		
		// Touch controls are looked up by name every frame, and the stick axes are copied for use
		// below.
		if(useTouch){
		joy = VCAnalogJoystickBase.GetInstance("stick");
		buttonAttack = VCButtonBase.GetInstance("Attack");
		buttonJump = VCButtonBase.GetInstance("Jump");
		buttonRanged = VCButtonBase.GetInstance("Ranged");
		
		touchAxis.x = joy.AxisX;
		touchAxis.y = joy.AxisY;
		}
		
		// Repeats the Start search so the script recovers if the model child was replaced after
		// Start.
		if (!model || !anim) {
			foreach (Transform t in transform)
			{
				if(t.GetComponent<Animator>()) {
					Debug.Log("ACHOU DURANTE UPDATE");
					model = t.gameObject;
					anim = model.GetComponent<Animator>();
				}
			}
		}

		if(!model || !anim) {
			Debug.Log("RETORNOU");
			return;
		} else {
			if (anim.GetBool("Ataq") || anim.GetBool("Ataq2")) {
				ataking = true;
			} else {
				ataking = false;
			}
			
			#region (ouro)Esta COM A ANIMAÇÃO DE MORTE
			
			if(!isControllable) {
				anim.SetBool("Run", false);
				anim.SetBool("Ataq", false);
				anim.SetBool("Ataq2", false);
				anim.SetBool("Jump", false);
				return;
			}
			// Layer 1 is the layer queried for melee states below, so it is forced to full weight
			// on each controllable frame.
			anim.SetLayerWeight(1, 1);
			#endregion
			
			#region CONTROLES
			if(!useTouch){
			h = Input.GetAxis("Horizontal");
			v = Input.GetAxis("Vertical");
			} else {
				h = touchAxis.x;
				v = touchAxis.y;
			}
			#endregion
			
			#region (branco)Aquisição do POINTING VECTOR (na realidade usamos apenas a "direção deste", 
				//pois ele tem origem na posição da câmera, e ao somarmos a posição do personagem,
				//ele fica preservado) que controla as movimentações do personagem
			
			Vector3 directions = Camera.mainCamera.transform.TransformDirection(new Vector3(v, 0, -h));
			
			aids = directions;
			
			// Horizontal part only, for the run check; camera pitch would otherwise leave a y
			// component.
			Vector3 run = directions;
			run.y = 0;
			// A normalized vector has magnitude 1, or 0 when the input is negligible, so this
			// effectively tests for any horizontal input.
			if(run.normalized.magnitude > 0.1) {
				anim.SetBool("Run", true);
			} else {
				anim.SetBool("Run", false);
			}
			
			// Uses the same axis swap as the cc.Move call, so the character faces where it moves.
			// With an unrotated camera, full forward input gives directions (1,0,0) and a heading
			// of (0,0,1).
			Vector3 rotateDirection = new Vector3(directions.z*(-1), 0, directions.x);
			
			if(rotateDirection != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation(rotateDirection);
			}	
			#endregion
			
			#region (verde)FAZ O PERSONAGEM PULAR
				if(!useTouch) {
					// Stores the press time instead of jumping here. ApplyJumping accepts a press
					// up to jumpTimeout (0.15 s) before landing, and holding the key keeps
					// refreshing the time.
					if(Input.GetKey(jumpKey)) {
						lastJumpButtonTime = Time.time;
					}
				}
				else
				{
					if(buttonJump.PressBeganThisFrame) {
						lastJumpButtonTime = Time.time;
					}
				}
			#endregion
			
			#region GRAVIDADE
			ApplyGravity ();
			#endregion
			
			//AplicaJump
			ApplyJumping ();


			// Only the horizontal direction is scaled; verticalSpeed is added unscaled in the Move
			// call.
			directions *= moveSpeed;
			
			#region (vermelho)Animações de movimento e pulo
			if(jumping) {
				anim.SetBool("Jump", true);
			} else {
				anim.SetBool("Jump" ,false);
			}
			#endregion
			
			// Multiplying by deltaTime makes the speeds units per second. For example, moveSpeed 5
			// at full input moves 5 units/s.
			cc.Move(new Vector3(directions.z*(-1),verticalSpeed, directions.x) * Time.deltaTime);
			
			#region (ouro)Controle da animação de pulo e grounded
			// cc.isGrounded reflects the Move just made, so jumping ends on the first frame the
			// controller touches ground.
			if(IsGrounded()){
				anim.SetBool("Grounded", true);
				if(jumping) {
					jumping = false;
				}
			} else {
				anim.SetBool("Grounded", false);
			}
			#endregion
			
			#region (azul)Controles de ataque e DANO do cara
			
				// Both the current and the next state are checked, so an attack counts as playing
				// while it is being blended into.
				AnimatorStateInfo nextState = anim.GetNextAnimatorStateInfo(1);
				AnimatorStateInfo currentState = anim.GetCurrentAnimatorStateInfo(1);
				
				if(nextState.IsTag("ataq1tag") || currentState.IsTag("ataq1tag")) {
					isPlayingAtaq1 = true;
				} else {
					isPlayingAtaq1 = false;
				}
				if(nextState.IsTag("ataq2tag") || currentState.IsTag("ataq2tag")) {
					isPlayingAtaq2 = true;
				} else {
					isPlayingAtaq2 = false;
				}
				if(nextState.IsTag("emptyMelee") || currentState.IsTag("emptyMelee")) {
					isPlayingEmpty = true;
				} else {
					isPlayingEmpty = false;
				}
				
				// These Animator parameters are compared with 0.75 below to decide when an attack
				// may hand off to the next.
				melee1Time = anim.GetFloat("Melee1Time");
				melee2Time = anim.GetFloat("Melee2Time");

			if(!useTouch) {	
				// The attack key counts only on the frame it goes down, so holding it queues
				// nothing extra.
				if((Input.GetKeyDown (KeyCode.Z))) {
					canAtaqWithKey = true;
				} else {
					canAtaqWithKey = false;
				}
			}
			else
			{
				if(buttonAttack.PressBeganThisFrame) {
					canAtaqWithKey = true;
				} else {
					canAtaqWithKey = false;
				}
			}	
				
				// A press is queued only while nothing is carried and the queue holds fewer than
				// two. Sound and trail play only when an entry is added.
				if(canAtaqWithKey && !hasGrabed) {
					if(listaAtaqs.Count < 2) {
						listaAtaqs.Add(true);
						audioSource.clip = AUDIO_espadaFINAL;
						audioSource.Play();
						trailWeapon.SendMessage("SetCor");
					}
					
					SetWeaponRender(true, false);
				}

				// Example: two quick presses give a count of 2. With no attack playing, Ataq
				// starts, the count becomes 1 and podeComer1 is set. Once Melee1Time exceeds 0.75,
				// Ataq2 replaces Ataq, the count becomes 0 and podeComer2 is set. The empty-queue
				// branch then clears Ataq2 after Melee2Time exceeds 0.75.
				if(listaAtaqs.Count > 0) {
					if(melee1Time > 0.75f || melee2Time > 0.75f) {
						if(melee1Time > 0.75f) {
							if(podeComer1) {
								anim.SetBool("Ataq", false);
								anim.SetBool("Ataq2", true);	
								listaAtaqs.RemoveAt(listaAtaqs.Count-1);
								
								podeComer1 = false;
								podeComer2 = true;
								
							}
						}
						if(melee2Time > 0.75f) {
							if(podeComer2) {
								anim.SetBool("Ataq", true);
								anim.SetBool("Ataq2", false);	
								listaAtaqs.RemoveAt(listaAtaqs.Count-1);

								podeComer1 = true;
								podeComer2 = false;
							}
						}
						
						// Re-arms a hand-off flag when the attack it hands off from is no longer
						// playing.
						if(!podeComer1 && !isPlayingAtaq1) {
							podeComer2 = true;
						}
						
						if(!podeComer2 && !isPlayingAtaq2) {
							podeComer1 = true;
						}
						if(podeComer1 && isPlayingAtaq2) {
							podeComer2 = true;
						}
					} else {
						if(listaAtaqs.Count > 0 && !isPlayingAtaq1 && !isPlayingAtaq2) {
							anim.SetBool("Ataq", true);
							listaAtaqs.RemoveAt(listaAtaqs.Count-1);	

							podeComer1 = true;
						}
					}
				} else {
					// With nothing queued, each attack bool is cleared once its time passes 0.75,
					// ending the combo.
					if(melee1Time > 0.75f) {
						anim.SetBool("Ataq", false);
					}
					if(melee2Time > 0.75f) {
						anim.SetBool("Ataq2", false);
					}
					podeComer2 = false;
				}
				
				AnimatorStateInfo shootInfo = anim.GetCurrentAnimatorStateInfo(4);
				
				if(shootInfo.IsTag("range")) {
					isPlayingShoot = true;
				} else {
					isPlayingShoot = false;
				}

				anim.SetLayerWeight(4, 1);
				
				if(!useTouch) {
					// A shot is refused while carrying, during a melee attack, or before
					// SetOKtoShoot re-arms it. The projectile fires after 0.08 s, the Shoot bool
					// clears after 0.3 s, and the next shot is allowed after 0.5 s.
					if((Input.GetKeyDown(KeyCode.X)) && !hasGrabed && canShootAgain) {
						if(!isPlayingAtaq1 && !isPlayingAtaq2) {
							anim.SetBool("Shoot", true);
							StartCoroutine("CancelShoot");
							StartCoroutine("Shoot");
							SetWeaponRender(false, true);
							canShootAgain = false;
							StartCoroutine("SetOKtoShoot");
							
							audioSource.clip = AUDIO_armaFINAL;
							audioSource.Play();
						}
					}
				} else {
					if(buttonRanged.PressBeganThisFrame && !hasGrabed && canShootAgain) {
						if(!isPlayingAtaq1 && !isPlayingAtaq2) {
							anim.SetBool("Shoot", true);
							StartCoroutine("CancelShoot");
							StartCoroutine("Shoot");
							SetWeaponRender(false, true);
							canShootAgain = false;
							StartCoroutine("SetOKtoShoot");
							
							audioSource.clip = AUDIO_armaFINAL;
							audioSource.Play();
						}
					}
				}
				
			#endregion
			#region (azul)RAYCAST PARA SABER QUANDO O PLAYER ESTA EM PLATAFORMA E ENTÃO SER FILHO DELA
			RaycastHit raioHit;
			// The ray starts 0.2 above the pivot and is 0.3 long, so it reaches 0.1 below it.
			// Standing on a MovingPlat parents the player so the platform carries it. A miss
			// unparents it, while a hit on anything else leaves the parent unchanged.
			if(Physics.Raycast(transform.position+new Vector3(0, 0.2f, 0), -transform.up, out raioHit, 0.3f))
			{
				if(raioHit.collider.gameObject.tag == "MovingPlat")
				{
					if(!transform.parent) {
						transform.parent = raioHit.collider.gameObject.transform;
					}
				}
			}
			else
			{
				if(transform.parent) {
					transform.parent = null;
				}
			}
			#endregion
			
			#region (verde)Pegar e largar item
			
			if(!useTouch) {
				// The drop check runs before the pick-up check. Ungrab clears canGrabAgain, so the
				// same press cannot drop an object and grab again.
				if((Input.GetKeyDown(KeyCode.C)) && hasGrabed) {
					Ungrab(grb);
				}
			}
			else
			{
				buttonAction = VCButtonBase.GetInstance("Interact");
				if(buttonAction.PressBeganThisFrame && hasGrabed) {
					Ungrab(grb);
				}
			}
			
			//PEGAR
			if(!useTouch) {
				// The grab ray starts 0.4 above the pivot and reaches 0.4 ahead; only colliders on
				// the GrabableStuff layer are taken.
				if((Input.GetKeyDown(KeyCode.C)) && !hasGrabed && canGrabAgain && 
				   Physics.Raycast(transform.position+new Vector3(0,0.4f,0), transform.forward, out raioHit, 0.4f) &&
				   (raioHit.collider.gameObject.layer == LayerMask.NameToLayer("GrabableStuff"))) {
					//INICIO
					GrabStuff(raioHit.collider.gameObject);
					//FIM
					
				}
			}
			else
			{
				if(buttonAction.PressBeganThisFrame && !hasGrabed && canGrabAgain && 
				   Physics.Raycast(transform.position+new Vector3(0,0.4f,0), transform.forward, out raioHit, 0.4f) &&
				   (raioHit.collider.gameObject.layer == LayerMask.NameToLayer("GrabableStuff"))) {
					//INICIO
					GrabStuff(raioHit.collider.gameObject);
					//FIM
					
				}
			}
			#endregion
			
			#region (verde)Carregando a caixa
			if(hasGrabed) {
				// The object is parented, so it follows horizontally; iTween eases only its height
				// toward boxGrabPos over 0.1 s each frame.
				iTween.MoveUpdate(grb, iTween.Hash("y", boxGrabPos.position.y, "time", 0.1f));
			}
			#endregion
		}
    }
	
	void BoxCollided() {
		Ungrab(grb);
	}
	
	/// <summary>
	/// Expects the object to have a Rigidbody, a Collider and a GrabableRigidbody. Making it
	/// kinematic and disabling its collider keeps it from pushing against the controller while
	/// carried. Layer 5 weight enables the carry pose and both weapons are hidden.
	/// </summary>
	void GrabStuff(GameObject g) {
		//INICIO
		g.transform.parent = null;
		anim.SetLayerWeight(5,1f);
		SetWeaponRender(false, false);
		anim.SetBool("Grab", true);
		g.transform.parent = transform;
		g.rigidbody.isKinematic= true;
		g.collider.enabled = false;
		g.GetComponent<GrabableRigidbody>().grabed = true;
		hasGrabed = true;
		grb = g;
		//FIM
	}
	
	/// <summary>
	/// Undoes GrabStuff, also turning gravity on. It starts a 0.1 s cooldown through CanGrabAgain
	/// and shows the melee weapon again.
	/// </summary>
	void Ungrab(GameObject g) {
		g.transform.parent = null;
		g.rigidbody.useGravity = true;
		g.rigidbody.isKinematic = false;
		g.transform.collider.enabled = true;
		g.GetComponent<GrabableRigidbody>().grabed = false;
		hasGrabed = false;
		canGrabAgain = false;
		StartCoroutine("CanGrabAgain");
		SetWeaponRender(true, false);
		anim.SetBool("Grab", false);
	}
	
	IEnumerator CanGrabAgain() {
		yield return new WaitForSeconds(0.1f);
		canGrabAgain = true;
	}
	
	IEnumerator CancelShoot() {
		yield return new WaitForSeconds(0.3f);
		anim.SetBool("Shoot", false);
	}
	
	IEnumerator SetOKtoShoot() {
		yield return new WaitForSeconds(0.5f);
		canShootAgain = true;
	}
	
	IEnumerator Shoot() {
		yield return new WaitForSeconds(0.08f);
		weaponRanged.SendMessage("Shoot");
	}
	IEnumerator CanReadListRoutine() {
		yield return new WaitForSeconds(readTime);
		canReadList = true;
	}
	
	IEnumerator cancelAtaq() {
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("Ataq", false);
		anim.SetBool("Ataq2", false);
	}
	
	public void UpdateModel() {
		model = gameObject.transform.GetChild(0).gameObject;
		anim = model.GetComponent<Animator>();
	}
	
	void ApplyJumping()
	{
		// Prevent jumping too fast after each other
		if (lastJumpTime + jumpRepeatTime > Time.time)
			return;

		if (IsGrounded()) {
			// Jump
			// - Only when pressing the button down
			// - With a timeout so you can press the button slightly before landing		
			if (canJump && Time.time < lastJumpButtonTime + jumpTimeout) {
				// Speed v = sqrt(2gh). With the defaults of 0.5 height and 20 gravity this gives
				// sqrt(20), about 4.47 units/s.
				verticalSpeed = CalculateJumpVerticalSpeed (jumpHeight);
				DidJump ();
			}
		}
	}
	
	void ApplyGravity ()
	{
			// When we reach the apex of the jump
			if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f) 
			{
				// The apex is flagged once upward speed has fallen to zero during a jump.
				jumpingReachedApex = true;
			}
		
			// On ground the speed resets to zero instead of accumulating; in the air it drops by
			// gravity × deltaTime each frame.
			if (IsGrounded ())
				verticalSpeed = 0.0f;
			else
				verticalSpeed -= gravity * Time.deltaTime;
	}
	
	float CalculateJumpVerticalSpeed (float targetJumpHeight)
	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}
	
	void DidJump ()
	{
		jumping = true;
		jumpingReachedApex = false;
		lastJumpTime = Time.time;
		lastJumpStartHeight = transform.position.y;
		// Setting the press time far in the past consumes the buffered press so it cannot trigger
		// a second jump.
		lastJumpButtonTime = -10;
	}
	
	bool IsGrounded () {
		return cc.isGrounded;
	}
	
	IEnumerator CanFalse() {
		yield return new WaitForSeconds(canFalseTime);
		canFalseAtaqs = true;
	}
	
	public void SetPlayerActive(bool b) {
		isControllable = b;
	}
	
	void OnControllerColliderHit( ControllerColliderHit hit) {
		
		// The test is for exactly Below, so a hit that also touches the sides does not change the
		// parent.
		if(cc.collisionFlags == CollisionFlags.Below)
		{
			if(hit.gameObject.tag == "MovingPlat")
			{
				if(!transform.parent) {
					transform.parent = hit.gameObject.transform;
				}
			}
			else
			{
				if(transform.parent) {
					transform.parent = null;
				}
			}
		}
		
		// Pushes loose rigidbodies with the horizontal part of the controller's move direction.
		if(hit.collider.attachedRigidbody)
			hit.collider.attachedRigidbody.AddForce(hit.moveDirection.x, 0, hit.moveDirection.z);
	}
	
	/// <summary>
	/// Only the renderers are toggled; the weapon objects stay active.
	/// </summary>
	public void SetWeaponRender(bool melee, bool ranged) {
		weaponMelee.renderer.enabled = melee;
		weaponRanged.renderer.enabled = ranged;
	}
	
	/// <summary>
	/// Draws the facing ray, the 0.3 platform ray and the 0.4 grab ray used in Update.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(transform.position, transform.forward);
		
		
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position+new Vector3(0, 0.2f, 0), -transform.up*0.3f);
		
		Gizmos.DrawRay(transform.position+new Vector3(0, 0.4f, 0), transform.forward*0.4f);
	}
}
