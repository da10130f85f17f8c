/*
 * Runs a Rigidbody player that plays legacy Animation clips. While isActive, each frame rotates
 * moveDirection toward a camera-relative target when grounded, sets the body's velocity and
 * crossfades run, idle, attack or push clips. A jump turns gravity off and sets the height from
 * jumpCurve over elapsed time, scaled by jumpHeight, until the curve gives 1. Grounding comes from
 * up to five downward raycasts, which CheckColision reads through the shared hit field. Grabbing
 * parents an object on the Grabbable layer and makes it kinematic; the same key releases it after
 * a delay.
 */
using UnityEngine;
using System.Collections;

public class MovementV1 : MonoBehaviour {

	public GameObject model;
	public Camera cam;

	public KeyCode atackKey;
	public KeyCode atackRangeKey;
	public KeyCode grabItemKey;
	public bool isActive = true;
	
	
	
	public float axisX;
	public float axisY;
	public Vector3 direction;
	public float rotateSpeed;
	public float movementSpeed;
	
	public bool jumpKeyPressed = false;
	public float jumpHeight;
	public float curveStatus;
	public AnimationCurve jumpCurve;
	public bool onJump;
	public float startY;
	public Vector3 lastAxis;
	public Vector3 moveDirection;
	
	
	public bool thereIsInput;
	public bool grounded;
	public bool atacking;
	public float atackTime;
	
	public float smoothVal;
	public float i;
	
	public float groundRayDistance;
	
	public SceneMaster sceneMaster;
	public GameObject weaponMelee;
	public GameObject weaponRange;
	private RaycastHit hit;
	
	public float speed;
	
	public bool isSmallJump;
	
	public float rayOffsets;
	
	public bool grabed;
	public bool canUngrab;
	public GameObject grabedItem;
	
	public float animMeleeSpeed = 1;
	public float animMeleeRun = 1;
	public float animRun = 1;
	public float animJump = 1;

	void Start () {
		onJump = false;
		moveDirection = Vector3.zero;
		model = gameObject.transform.GetChild(0).gameObject;
		cam = Camera.mainCamera;
		model.animation["attack_melee"].speed = animMeleeSpeed;
		model.animation["attack_melee_run"].speed = animMeleeRun;
		model.animation["run"].speed = animRun;
		sceneMaster = GameObject.FindGameObjectWithTag("SceneMaster").GetComponent<SceneMaster>();
		weaponMelee = sceneMaster.GetMeleeWeapon();
		weaponRange = sceneMaster.GetRangedWeapon();
		SetWeaponRender(true, false);
	}
	
	void Update () {

	if(!isActive) {
		return;
	}
	
	// Measured before velocity is overwritten below; a value under 1 turns a jump into a small
	// hop.
	speed = rigidbody.velocity.magnitude;
	
	if(Input.GetKeyUp(KeyCode.U)) {
		Application.LoadLevel(Application.loadedLevel);	
	}
	
	// Zeroing spin every frame keeps the non-kinematic body upright.
	if(!rigidbody.isKinematic) {
		gameObject.rigidbody.angularVelocity = Vector3.zero;
	}

	axisX = Input.GetAxis("Horizontal");
	axisY = Input.GetAxis("Vertical");
	
	
	// A jump starts only from the ground and resets the curve clock and the start height.
	if(Input.GetKeyDown(KeyCode.Space) && grounded) {
		
		jumpKeyPressed = true;
		smoothVal = 0;
		curveStatus = 0f;
		startY = transform.position.y;
	}
	
	if(grounded) {
			Vector3 v = cam.transform.TransformDirection (Vector3.forward);
			v.y = 0;
			v = v.normalized;
			
			// A quarter turn of the flat camera forward: v (0,0,1) gives h (1,0,0), so horizontal
			// input moves along the camera's right.
			Vector3 h = new Vector3(v.z, 0 , -v.x);

			float vertical = axisY;
			float horizontal = axisX;
			
			Vector3 targetDirection = horizontal * h + vertical * v;
			
			if(!isSmallJump) {
				// Turns at most 10 radians per second toward the input. Normalizing afterwards
				// makes speed movementSpeed regardless of stick magnitude. Steering is frozen
				// during a small hop.
				moveDirection = Vector3.RotateTowards(moveDirection,targetDirection, (Time.deltaTime * 10f) ,1000);
			}
			

			
			moveDirection.Normalize();
			
			
			// Facing changes only while there is input, so the last heading is kept on release.
			if(targetDirection != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation (moveDirection);
			}
		}
		
		if(!onJump && grounded && !rigidbody.isKinematic) {
			rigidbody.velocity = moveDirection * movementSpeed;
			
			if(Mathf.Abs(moveDirection.x) > 0 || Mathf.Abs(moveDirection.z) > 0) {


				if(atacking) {
					if(!model.animation.IsPlaying("attack_melee_run")) {
						model.animation.CrossFade("attack_melee_run");
					}

				} else {
					if(!grabed) {
						model.animation.CrossFade("run");
					}
				}
				if(grabed) {
					model.animation.CrossFade("push");	
				}
				
			} else {
				if(grabed) {
					model.animation.Stop();
				}
				if(!atacking && !grabed) {
					model.animation.CrossFade("idle");
				} else if(!model.animation.IsPlaying("attack_melee") && !grabed){
					model.animation.CrossFade("attack_melee");
				}
			}
			
		}
		
		if(jumpKeyPressed) {
			smoothVal += Time.deltaTime;
			// The jump lasts until the curve evaluates to exactly 1. For example, jumpHeight 2
			// with a curve value of 0.5 puts y at startY + 1.
			if(curveStatus != 1) {
				
				// From near standstill the jump becomes a forward hop at 1.5 units/s along the
				// current facing.
				if(speed < 1f) {		
					isSmallJump = true;
					Vector3 v = transform.forward;
					v.y = 0;
					v = v.normalized;
					
					moveDirection = Vector3.RotateTowards(moveDirection,v, (Time.deltaTime * 10f) ,1000);
					rigidbody.velocity = moveDirection * 1.5f;
				

					
				}
				
				model.animation.CrossFade("jump");
			
				onJump = true;
				rigidbody.useGravity = false;
				curveStatus = jumpCurve.Evaluate(smoothVal);
				Vector3 v1 = transform.position;
				v1.y = (jumpHeight*curveStatus) + startY;
				rigidbody.MovePosition(v1);
			} else {
				jumpKeyPressed = false;
				rigidbody.useGravity = true;
				onJump = false;
				isSmallJump = false;
			}
		}
		
		
		// Restarting CountAtack makes atacking last one attack_melee clip length from the latest
		// press.
		if(Input.GetKeyDown(atackKey) && !onJump && grounded) {
			StopCoroutine("CountAtack");
			StartCoroutine("CountAtack");
			atacking = true;
		}
		
		// Casts from the centre, then from ±x and ±z offsets of rayOffsets, and the first hit goes
		// to CheckColision. grounded goes false only when all five miss. A hit on an untagged
		// object leaves grounded at its previous value.
		if(Physics.Raycast(transform.position, -transform.up, out hit, groundRayDistance)) {
			CheckColision();
			
		} else if(Physics.Raycast(transform.position+new Vector3(rayOffsets, 0, 0), -transform.up, out hit, groundRayDistance)) {
			CheckColision();
			
		} else if(Physics.Raycast(transform.position+new Vector3(-rayOffsets, 0, 0), -transform.up, out hit, groundRayDistance)) {
			CheckColision();
			
		} else if(Physics.Raycast(transform.position+new Vector3(0, 0, rayOffsets), -transform.up, out hit, groundRayDistance)) {
			CheckColision();
			
		} else if(Physics.Raycast(transform.position+new Vector3(0, 0, -rayOffsets), -transform.up, out hit, groundRayDistance)) {
			CheckColision();
			
		} else {
			grounded = false;
		}
		
		if(Input.GetKey(KeyCode.J)) {
			model.animation.CrossFade("attack_gun");
		}
		
		if(Input.GetKey(KeyCode.K)) {
			model.animation.CrossFade("attack_gun_run_complete");
		}
		
		// The ray starts 0.3 below the pivot and reaches 0.5 ahead; the target must be on the
		// Grabbable layer.
		if(Physics.Raycast(transform.position-new Vector3(0, 0.3f, 0), transform.forward*0.5f, out hit, 0.5f) && (hit.collider.gameObject.layer == LayerMask.NameToLayer("Grabbable")) && Input.GetKeyDown(grabItemKey) && !grabed) {
			
			hit.collider.gameObject.transform.parent = gameObject.transform;
			
			grabedItem = hit.collider.gameObject;
			grabed = true;
			canUngrab = false;
			// canUngrab is false until CanUngrab finishes, so the release check below cannot fire
			// on the same press and waits at least 0.2 s.
			StartCoroutine("CanUngrab");

			model.animation["push"].speed = 1f;
			model.animation["push"].time = 0.1f;
			model.animation.Play("push");
			
			grabedItem.rigidbody.isKinematic = true;
			
		}
		
		if(grabed && canUngrab && Input.GetKeyDown(grabItemKey) && grabedItem != null) {
			
			grabed = false;
			
			canUngrab = false;
			
			grabedItem.transform.parent = null;
			grabedItem.rigidbody.isKinematic = false;
		}
	}
	
	/// <summary>
	/// Ground clears any parent, while MovingPlat parents the player so the platform carries it.
	/// </summary>
	void CheckColision () {
			string tag = hit.transform.gameObject.tag;
			if(tag == "Ground") {
				grounded = true;
				
				if(transform.parent!=null) {
					transform.parent = null;
				}
				
			} if(tag == "MovingPlat") {
				grounded = true;
				transform.parent = hit.transform;
			}
	}
	
	void FixedUpdate () {
	}
	
	public void SetWeaponRender(bool melee, bool ranged) {
		weaponMelee.renderer.enabled = melee;
		weaponRange.renderer.enabled = ranged;
	}
	
	IEnumerator CanUngrab() {
		yield return new WaitForSeconds(0.2f);
		canUngrab = true;
	}
	
	IEnumerator CountAtack () {
		yield return new WaitForSeconds(model.animation["attack_melee"].length);
		atacking = false;
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, -transform.up * groundRayDistance);
		
		Gizmos.DrawRay(transform.position+ new Vector3(rayOffsets,0,0), -transform.up * groundRayDistance);
		Gizmos.DrawRay(transform.position+ new Vector3(-rayOffsets,0,0), -transform.up * groundRayDistance);
		Gizmos.DrawRay(transform.position+ new Vector3(0,0,rayOffsets), -transform.up * groundRayDistance);
		Gizmos.DrawRay(transform.position+ new Vector3(0,0,-rayOffsets), -transform.up * groundRayDistance);
		
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawRay(transform.position-new Vector3(0, 0.3f, 0), transform.forward*0.5f);

		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position + new Vector3(0, jumpHeight, 0), 0.05f);
	}

	void OnCollisionStay(Collision col) {
	}
	
	void OnCollisionExit(Collision col) {
	}
	
	void OnCollisionEnter(Collision col) {
	}
	
	/// <summary>
	/// Removes collectible triggers on contact.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CollectItem")
		{
			Destroy(other.gameObject);
		}
	}
	
	/// <summary>
	/// Making the body kinematic while inactive stops physics from moving it, because Update
	/// returns before touching it.
	/// </summary>
	public void SetPlayerActive(bool flag) {
		isActive = flag;
		if(flag) {
			GetComponent<Rigidbody>().isKinematic = false;
		} else {
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	
	public void UpdateModel() {
		model = gameObject.transform.GetChild(0).gameObject;
	}
}
