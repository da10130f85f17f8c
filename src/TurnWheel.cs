/*
 * Lets the player push a wheel. SetPlayerEntered records which of four standing points to use.
 * While the player is present, the activation key or touch button disables player control, and
 * EnterRoda tweens the player to that point and parents it to the wheel. When the tween completes,
 * setIteract enables interaction. Each frame after that, either the held interaction key
 * (ManualMethod) or a one-shot AutoMethod coroutine turns the wheel about y, counts full turns and
 * writes progress from 0 to 1 to activatedObj.status. Once nMaxTurns is reached, ExitRoda releases
 * the player.
 */
using UnityEngine;
using System.Collections;

public class TurnWheel : MonoBehaviour
{
	
	public GameObject player;
	public GameObject playerModel;
	public Animator animator;
	public bool playerIsHere = false;
	public GameObject pos1;
	public GameObject pos2;
	public GameObject pos3;
	public GameObject pos4;
	/// <summary>
	/// Values 1 to 4 select Pos1 to Pos4 in EnterRoda. With any other value no tween runs, so
	/// setIteract is never called.
	/// </summary>
	public int currentArea = 0;
	public bool canInteractWith;
	public KeyCode teclaDeAtivacao;
	public KeyCode teclaDeInteracao;
	/// <summary>
	/// Required full turns. It also divides progress, so it must be above zero.
	/// </summary>
	public int nMaxTurns;
	public int nTurns = 0;
	public float rotationSpeed;
	public float autoMoveTime;
	public TurnWheelActivatedBy activatedObj;
	public bool isAuto = false;
	public bool lockInteraction = false;
	[Range(0.0f, 360.0f)]
	public float angle1;
	/// <summary>
	/// Progress fraction. Example: nMaxTurns 3, nTurns 1 and rotation y 180 give (1 + 0.5) / 3 =
	/// 0.5.
	/// </summary>
	public float estadoAtual = 0.0f;
	public GameObject helpEnter = null;
	public GameObject helpUse = null;
	public float helpTextAlphaTime;
	public bool showedUseHelp = false;
	public AudioClip enterSound = null;
	public AudioClip usingSound = null;
	public AudioClip exitSound = null;
	
	public bool touchMode;
	private VCButtonBase useButton;
	
	

	// Use this for initialization
	void Start () {
		if(!player && GameObject.FindGameObjectWithTag ("Player")){
			player = GameObject.FindGameObjectWithTag ("Player");
		}
		// Uses the last direct child of the player that has an Animator.
		if((!playerModel || !animator) && player){
			foreach (Transform child in player.transform)
			 {
				 if(child.GetComponent<Animator>() != null){
				 	playerModel = child.gameObject;
				 	animator = playerModel.GetComponent<Animator>();
				 }
			}
		}
		pos1 = transform.FindChild("Pos1").gameObject;
		pos2 = transform.FindChild("Pos2").gameObject;
		pos3 = transform.FindChild("Pos3").gameObject;
		pos4 = transform.FindChild("Pos4").gameObject;
		if(player == null || pos1 == null || pos2 == null){
			Debug.LogError("Serious shit");
			return;
		}
		nTurns = 0;
		canInteractWith = false;	
		// Replaces the searched model with the player's first child, whether or not that child has
		// an Animator.
		playerModel = player.transform.GetChild(0).gameObject;
		animator = playerModel.GetComponent<Animator>();	
	}
	
	// Update is called once per frame
	void Update () {
		// Repeats the Start search every frame so a player that appears later is picked up.
		// Nothing below runs until all three are found.
		if(!player && GameObject.FindGameObjectWithTag ("Player")){
			player = GameObject.FindGameObjectWithTag ("Player");
		}
		if((!playerModel || !animator) && player){
			foreach (Transform child in player.transform)
			 {
				 if(child.GetComponent<Animator>() != null){
				 	playerModel = child.gameObject;
				 	animator = playerModel.GetComponent<Animator>();
				 }
			}
		}
		if(!animator || !playerModel || !player){
			return;
		}
		animator.SetLayerWeight(3, 1.0f);
		if(playerIsHere){
			if(touchMode==false) {
				// Entry fires on key release or on the frame a touch press begins, so each press
				// triggers it once.
				if(Input.GetKeyUp(teclaDeAtivacao)==true){
					player.SendMessage("SetPlayerActive", false);
					EnterRoda();
					if(enterSound!=null){
						audio.clip = enterSound;
						audio.Play();
					}
				}
			}else {
				useButton = VCButtonBase.GetInstance("Interact");
				if(useButton.PressBeganThisFrame)
				{
					player.SendMessage("SetPlayerActive", false);
					EnterRoda();
					if(enterSound!=null){
						audio.clip = enterSound;
						audio.Play();
					}
				}
			}
		}
		if(canInteractWith){
			animator.SetLayerWeight(3, 1.0f);
			///AA        removendo armas da mão para poder empurrar pelo espaço trancado           AA///
			player.GetComponent<Movement>().SetWeaponRender(false, false);
			animator.speed = 1;
			animator.SetBool ("WheelPush", true);
			if(usingSound!=null && !audio.isPlaying){
				audio.clip = usingSound;
				audio.Play();
			}
			if(helpEnter.renderer.material.color.a !=0){
				iTween.FadeTo(helpEnter, iTween.Hash ("alpha", 0, "time", helpTextAlphaTime));
			}
			if(!showedUseHelp)
			{
				showedUseHelp = true;
			}
			// lockInteraction makes AutoMethod start once and stays set afterwards.
			if(isAuto==true && !lockInteraction){
				lockInteraction = true;
				StartCoroutine("AutoMethod");
			}else if( !isAuto ){
				
				if(Input.GetKey(teclaDeInteracao) ){
					ManualMethod();
				}else{
					player.transform.GetChild(0).animation.Stop();
				}
			}
			// Clearing canInteractWith stops this block from running again after the exit.
			if(nTurns >= nMaxTurns){
				ExitRoda();
				canInteractWith = false;
			}
		}
	}
	private	void  ManualMethod ()
	{
		if(showedUseHelp)
		{
			iTween.FadeTo(helpUse, iTween.Hash ("alpha", 0, "time", helpTextAlphaTime, "delay", 1));
		}
		Vector3 calcRot = transform.rotation.eulerAngles;
		// rotationSpeed is in degrees per second, so 90 takes 4 seconds per turn. A turn counts
		// when y passes 359 and is then snapped to 0, and status jumps to the exact fraction of
		// whole turns.
		calcRot.y = calcRot.y + Time.deltaTime * rotationSpeed;
		transform.rotation = Quaternion.Euler(calcRot);
		estadoAtual = (nTurns + transform.rotation.eulerAngles.y / 360) / nMaxTurns;
		activatedObj.status = estadoAtual;
		if(  calcRot.y > 359){
			calcRot.y = 0;
			transform.rotation = Quaternion.Euler(calcRot);
			nTurns = nTurns + 1;
			activatedObj.status = (float)nTurns / nMaxTurns;
		}
		player.transform.GetChild(0).animation.Play ("push");
	}
	
	private IEnumerator AutoMethod()
	{
		while (true)
		{
			// Same stepping as ManualMethod, one step per frame. It ends when the last turn is
			// counted, and Update then calls ExitRoda.
			Vector3 calcRot = transform.rotation.eulerAngles;
			calcRot.y = calcRot.y + Time.deltaTime * rotationSpeed;
			transform.rotation = Quaternion.Euler(calcRot);
			estadoAtual = (nTurns + transform.rotation.eulerAngles.y / 360) / nMaxTurns;
			activatedObj.status = estadoAtual;
			if(  calcRot.y > 359){
				calcRot.y = 0;
				transform.rotation = Quaternion.Euler(calcRot);
				nTurns = nTurns + 1;
				activatedObj.status = (float)nTurns / nMaxTurns;
				if(nTurns >= nMaxTurns){
					yield break;
				}
			}
			animator.SetBool ("WheelPush", true);
			Debug.Log("Girando");
			yield return null;
		}
	}
	
	void EnterRoda (){
		animator.speed = 1;
		animator.SetBool ("WheelPush", true);
		showedUseHelp = false;
		if(currentArea == 1){
			// The player is snapped to the point's rotation and parented at once, so it turns with
			// the wheel. After 0.2 seconds, the tween calls setIteract on this object.
			iTween.MoveTo (player, iTween.Hash("position", pos1.transform.position, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "setIteract", "easetype", "linear"));
			player.transform.rotation = pos1.transform.rotation;
			player.transform.parent = transform;
		}
		if(currentArea == 2){
			iTween.MoveTo (player, iTween.Hash("position", pos2.transform.position, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "setIteract", "easetype", "linear"));
			player.transform.rotation = pos2.transform.rotation;
			player.transform.parent = transform;
		}
		if(currentArea == 3){
			iTween.MoveTo (player, iTween.Hash("position", pos3.transform.position, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "setIteract", "easetype", "linear"));
			player.transform.rotation = pos3.transform.rotation;
			player.transform.parent = transform;
		}
		if(currentArea == 4){
			iTween.MoveTo (player, iTween.Hash("position", pos4.transform.position, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "setIteract", "easetype", "linear"));
			player.transform.rotation = pos4.transform.rotation;
			player.transform.parent = transform;
		}
	}
	
	void setIteract (){
		canInteractWith = true;
	}
	
	void ExitRoda (){
		// Unparents first so the player stops following the wheel before control returns.
		player.transform.parent = null;
   		player.SendMessage("SetPlayerActive", true);
		if(exitSound!=null){
			audio.clip = exitSound;
			audio.Play();
		}
		animator.SetBool("WheelPush", false);
		///AA        devolvendo armas da mão para poder voltar a batalha           AA///
		player.GetComponent<Movement>().SetWeaponRender(true, false);
	}
	
	void SetPlayerEntered(int i){
		playerIsHere = true;
		currentArea = i;
		// The alpha check avoids starting a fade that is already complete.
		if(helpEnter.renderer.material.color.a !=1){
			iTween.FadeTo(helpEnter, iTween.Hash ("alpha", 1, "time", helpTextAlphaTime));
		}
	}
	
	void SetPlayerExited(){
		playerIsHere = false;
		if(helpEnter.renderer.material.color.a !=0){
			iTween.FadeTo(helpEnter, iTween.Hash ("alpha", 0, "time", helpTextAlphaTime));
		}
	}
		
	void OnDrawGizmos ()
	{
	}

}
