/*
 * Moves the tagged Player up a ladder in three chained iTween stages when hasPlayer is set and the
 * action key or the Interact touch button is pressed. The press walks the player to upPoints[0];
 * its oncomplete calls GoUp, which follows upPoints and calls Saida, which follows exitPoints and
 * calls Religar to return control. canUse blocks new presses until SetReuse re-arms it 2.5 seconds
 * after GoUp. PlayerEntered and PlayerExited set hasPlayer and fade the help prompt.
 */
using UnityEngine;
using System.Collections;

public class Ladder : MonoBehaviour {
	
	public GameObject player;
	public Transform[] upPoints;
	public Transform[] exitPoints;
		
	public Transform lookAtPoint;
	public KeyCode actionKey;
	
	public float upTime;
	public iTween.EaseType upEaseType;
	
	public float exitTime;
	public iTween.EaseType exitEaseType;
	
	GameObject playerModel;
	public bool canUse = true;
	
	public bool hasPlayer = false;
	public bool isTouch = true;
	
	public GameObject helpUse;
	public float helpTextAlphaTime;
	
	public AudioClip climbingSound;
	public AudioClip exitSound;
	
	public Animator playerAnimator;
	public bool animatorSet = false;
	
	VCButtonBase useButton;
	
	// Use this for initialization
	void Start () {
		// playerModel first takes the player's first child, then becomes the last child with an
		// Animator, which also supplies playerAnimator.
		if (GameObject.FindGameObjectWithTag("Player")) {
			player = GameObject.FindGameObjectWithTag ("Player");
			playerModel = player.transform.GetChild (0).gameObject;
		}
		
		if (!playerModel) {
			Debug.LogError ("Nao encontrado modelo do player");		
		}
	
			if (player) {
			foreach (Transform child in player.transform){
				if(child.GetComponent<Animator>()){
					playerModel = child.gameObject;
					playerAnimator = playerModel.GetComponent<Animator>();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Searching every frame picks up a player spawned after Start; Update stops here until
		// both player and model exist.
		if(!player && GameObject.FindGameObjectWithTag("Player")){
			player = GameObject.FindGameObjectWithTag("Player");
		}
		if(!playerModel && player){
			foreach (Transform child in player.transform){
				if(child.GetComponent<Animator>()){
					playerModel = child.gameObject;
					playerAnimator = playerModel.GetComponent<Animator>();
					Debug.Log("ACHEI: "+child.gameObject.name);
				}
			}
			
		}
				
				if(player == null || playerModel == null){
					Debug.Log("NAO ACHOU MERDA NENHUMA");
					return;
				}
		playerAnimator.SetLayerWeight(2,1);
		
		
		
		if (hasPlayer) {
			// isTouch picks the input source, and both paths start the same 0.2 second linear move
			// to upPoints[0] in x and z only, keeping the player's height.
			if(!isTouch){
			if (Input.GetKeyDown (actionKey) && canUse) {
					iTween.MoveTo(player,iTween.Hash("x",upPoints[0].position.x,"z",upPoints[0].position.z, "time",0.2f,"easetype", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","GoUp","orienttopath",true));
					
					playerAnimator.SetBool("LadderRun",true);
				}
			}else{
			useButton = VCButtonBase.GetInstance("Interact");
				if (useButton.PressBeganThisFrame && canUse) {
					iTween.MoveTo(player,iTween.Hash("x",upPoints[0].position.x,"z",upPoints[0].position.z, "time",0.2f,"easetype", iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","GoUp","orienttopath",true));
					playerAnimator.SetBool("LadderRun",true);              
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off player control and weapon rendering, snaps the player to upPoints[0] facing
	/// lookAtPoint, then climbs the whole upPoints path.
	/// </summary>
	void GoUp(){
		if(climbingSound){
				audio.clip = climbingSound;
				audio.Play();
		}
		playerAnimator.SetBool("LadderRun",false);
		playerAnimator.SetBool("LadderClimb",true);
		canUse = false;
		StartCoroutine(SetReuse());
		player.SendMessage("SetPlayerActive",false);
		player.GetComponent<Movement>().SetWeaponRender(false,false);
		player.transform.position = upPoints[0].transform.position;
		player.transform.rotation = lookAtPoint.transform.rotation;
		iTween.MoveTo(player, iTween.Hash("path",upPoints, "time",upTime, "easetype",upEaseType, "oncompletetarget",gameObject, "oncomplete","Saida"));

	}
	
	void Saida(){
		if(exitSound){
				audio.clip = exitSound;
				audio.Play();
		}
		playerAnimator.SetBool("LadderRun",false);
		playerAnimator.SetBool("LadderClimb",false);
		playerAnimator.SetBool("LadderJump",true);
		iTween.MoveTo(player,iTween.Hash("path",exitPoints, "time",exitTime, "easetype", exitEaseType,"oncompletetarget",gameObject,"oncomplete","Religar"));
		
	}
	
	void JustMove(){
	}
	
	/// <summary>
	/// Restores control and weapon rendering and clears all three ladder animator flags.
	/// </summary>
	void Religar(){
		player.GetComponent<Movement>().SetPlayerActive(true);
		player.GetComponent<Movement>().SetWeaponRender(true,false);
		playerAnimator.SetBool("LadderRun",false);
		playerAnimator.SetBool("LadderClimb",false);
		playerAnimator.SetBool("LadderJump",false);
	}
	
	IEnumerator SetReuse(){
		yield return new WaitForSeconds(2.5f);
		canUse = true;
	}
	
	void OnDrawGizmos(){
		if(upPoints.Length > 0){
			iTween.DrawPath ( upPoints, Color.magenta ); 
		}
		if(exitPoints.Length > 0){
			iTween.DrawPath ( exitPoints, Color.red );
		}

	}
	public void PlayerExited(){
		hasPlayer = false;
		// Fades only when alpha isn't already at the target.
		if(helpUse.renderer.material.color.a != 0){
			iTween.FadeTo(helpUse,iTween.Hash("alpha",0,"time",helpTextAlphaTime));	
		}
	}
	
	public void PlayerEntered(){
		hasPlayer = true;
		if(helpUse.renderer.material.color.a != 1){
			iTween.FadeTo(helpUse,iTween.Hash("alpha",1,"time",helpTextAlphaTime));	
		}
	}
}
