/*
 * Tracks the player's health, spare lives and picked-up items, awards score through ScoreMaster,
 * and drives one level's popup panels for pause, win, lose, confirmation and the donated-life
 * flow. Start finds the scene objects after a 0.1 s wait. Update turns interface-camera clicks and
 * keys into one-frame flags and acts on them according to popUpS. OnTriggerEnter and OnTriggerExit
 * react to the tags of colliders the player touches. Damage lowers playerLife, and interfaceHearts
 * both redraws the heart icon and handles death. Panels slide with iTween, and several slides name
 * a call* method as their oncomplete, which sets the next popUpS.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LifeManager : MonoBehaviour {
	public GameObject headPlayer;
	public GameObject bodyPlayer;
	public GameObject particleDmg;
	private ScoreMaster scoreMaster;
	public GameObject heartObject;
	public GameObject soundButton;
	public GameObject itemEquiped;
	public TextMesh lifeQtdText;
	/// <summary>
	/// Spare lives, shown as "x N" in lifeQtdText. A death spends one while the count is above 0,
	/// and each GrapeCollect pickup adds one.
	/// </summary>
	public int qtdLifes = 5;

	/// <summary>
	/// heart1 to heart6 are chosen by interfaceHearts from playerLife in 20-point bands; heart1 is
	/// used only at exactly 100.
	/// </summary>
	public Material heart1;
	public Material heart2;
	public Material heart3;
	public Material heart4;
	public Material heart5;
	public Material heart6;
	public Material soundOn;
	public Material soundOff;
	public Material itemCard;
	public Material itemCompass;
	public Material itemMap;
	public Material itemKey;
	public Material itemAmmo;

	public GameObject getItemParty;
	public GameObject getHeartParty;
	public GameObject deathParty;
	public GameObject respawnParty;

	public GameObject spawPoint1;
	public GameObject spawPoint2;
	public GameObject spawPoint3;
	public GameObject spawPoint4;
	public GameObject spawPoint5;

	public GameObject planoPause;
	public GameObject planoWin;
	public GameObject planoLose;
	public GameObject planoConfirm;
	public GameObject planoRecebeuVida;
	public GameObject planoDoarVida;
	public GameObject planoShareDoarVida;

	/// <summary>
	/// Health on a 100 scale. A hit is applied whenever health is above 0, so it can end below zero
	/// (10 - 20 = -10). Heart pickups clamp it at 100, and every respawn resets it to 100.
	/// </summary>
	public int playerLife = 100;
	/// <summary>
	/// Each value is subtracted once per qualifying trigger entry. With the default 10, a full 100
	/// health survives nine samurai melee hits, and the tenth brings it to 0.
	/// </summary>
	public int dmgMeleeEnemySamurai = 10;
	public int dmgRangeEnemySamurai = 20;
	public int dmgMeleeEnemySpace = 20;
	public int dmgRangeEnemySpace = 30;
	public int dmgMeleeEnemyPirate = 30;
	public int dmgBossMeleeSamurai = 15;
	public int dmgBossRangeSamurai = 25;
	public int dmgBossMeleePirate = 35;
	public int dmgExplosion = 15;
	public int dmgExplosionBossPirate = 30;
	/// <summary>
	/// Health restored per Heart pickup, capped at 100. At 85, 85 + 30 = 115 exceeds 100, so health
	/// becomes 100.
	/// </summary>
	public int lifeAdd = 30;

	public bool gotCompass = false;
	public bool gotCard = false;
	public bool gotMap = false;
	public bool gotKey = false;
	public bool gotBombAmmo = false;

	/// <summary>
	/// True while the player is inside a SpaceCannon trigger and outside the 1 s cooldown of
	/// enableShoot. Update fires cannonType only while this is set.
	/// </summary>
	public bool canShootCannon = false;
	private GameObject cannonType;
	public GameObject arrow;
	public GameObject arrowUp;
	public GameObject arrowFront;
	public GameObject arrowDown;
	public GameObject arrowBack;
	public Transform posCard;
	public Transform posTable;
	public GameObject tableCompass;
	public GameObject tableMap;
	public GameObject bossTrigger;
	public GameObject tableCardOff;
	public GameObject tableCardOn;

	public GameObject waterSplashParticle;
	public GameObject portaFechada;
	public GameObject portaAberta;

	public AudioClip coinSound;
	public AudioClip hitSound;
	public AudioClip respawSound;
	public AudioClip ammoSound;
	public AudioClip bottleSound;
	public AudioClip hiddenObjSamSound;
	public AudioClip hiddenObjSpcSound;
	public AudioClip hiddenObjPirSound;
	public AudioClip deathSound;
	public AudioClip doorOpenSound;

	/// <summary>
	/// ingame means no panel is up. The confirmation states record which panel (win, lose or pause)
	/// the confirm panel replaced, so that No can return to it and Yes can leave the level.
	/// </summary>
	enum PopUpStates
	{
		ingame,
		pause,
		lose,
		win,
		confirmationWin,
		confirmationLose,
		confirmationPause,
		dead
	}
	private PopUpStates popUpS;

	/// <summary>
	/// The most recent arrow spawned by a Card, Map or Compass pickup. Table and disableCard hide
	/// it, so they need one of those pickups to have happened first.
	/// </summary>
	private GameObject arrowHelper;

	private SoundManager sm;
	public GameObject soundtrack;
	public string nextScene;

	/// <summary>
	/// Amounts passed to scoreMaster.receiveScore for coins, hearts, grapes and boss items.
	/// </summary>
	public int coinsValue = 10;
	public int lifeValue = 500;
	public int bossValue = 4000;
	public int collectableValue = 1000;
	public int specialValue = 3500;

	public bool putCardOnTable = false;
	/// <summary>
	/// won and lose block each other. Whichever of callWinScore or callLose runs first stops the
	/// other's panel from appearing, and won also makes every damage case ignore hits.
	/// </summary>
	private bool won = false;
	private bool lose = false;
	/// <summary>
	/// Limits the donated life to one per instance of this component. Once it is set, any later
	/// death with no spare lives goes to the lose panel.
	/// </summary>
	private bool receivedDonation = false;
	/// <summary>
	/// Click flags are set by the raycast in Update and cleared by the branch that consumes them,
	/// so each click acts at most once.
	/// </summary>
	private bool clickSound = false;
	private bool clickMainMenu = false;
	private bool clickReplayWin = false;
	private bool clickReplayLose = false;
	private bool clickNext = false;
	private bool clickNo = false;
	private bool clickYes = false;
	private bool clickUnpause = false;
	private bool clickPause = false;
	private bool clickJogar = false;
	private bool clickShare = false;
	private bool clickDoar = false;
	private bool clickFechar = false;

	public Camera interfaceCam;
	public GameObject lockPatio;
	public GameObject unlockKey;
	private VCButtonBase useButton;

	// Use this for initialization

	IEnumerator Start () {
		// The share plugin is initialised first. The 0.1 s wait that follows delays every lookup
		// below, so Update can run a few frames with inspector values only; popUpS already
		// defaults to ingame, its first member.
		FacebookAndroid.init(true);
		FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SUPPRESS_SSO);
		yield return new WaitForSeconds(0.1f); 
		// SoundManager is found by name. If it is absent, sm stays null and the sound-button
		// material is left unchanged.
		if(GameObject.Find("SoundManager")){
			sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
			// The stored state is applied by calling desligaSom when ligado is false. The button
			// material then matches ligado. This uses the inspector's soundButton, because the tag
			// lookup for it happens further down.
			if (!sm.ligado){
				sm.desligaSom();
			}
			if (sm.ligado){
				soundButton.renderer.material = soundOn;
			} else{
				soundButton.renderer.material = soundOff;
			}
		}
		soundtrack = GameObject.Find ("Soundtrack");
		// FindHandBone searches this object's hierarchy for these mesh names. If a name is
		// missing, reading .gameObject on the null result throws.
		bodyPlayer = FindHandBone(this.gameObject, "P_Generic_rig_mesh_body").gameObject;
		headPlayer = FindHandBone(this.gameObject, "P_Generic_rig_mesh_head").gameObject;
		scoreMaster = GameObject.Find("__ScoreMaster").GetComponent<ScoreMaster>();
		lifeQtdText = GameObject.Find("LifeQtd").GetComponent<TextMesh>();
		lifeQtdText.text = "x " + qtdLifes.ToString();
		
		// These tag lookups overwrite the inspector fields, and each field becomes null when no
		// active object carries its tag. planoLose is filled from the PlanoDoarVida tag, so the
		// lose and donate flows move the same object.
		planoWin = GameObject.FindGameObjectWithTag ("PlanoWin");
		planoPause = GameObject.FindGameObjectWithTag ("PlanoPause");
		planoConfirm = GameObject.FindGameObjectWithTag ("PlanoConfirm");
		planoRecebeuVida = GameObject.FindGameObjectWithTag ("PlanoRecebeuVida");
		planoLose = GameObject.FindGameObjectWithTag ("PlanoDoarVida");
		planoShareDoarVida = GameObject.FindGameObjectWithTag ("PlanoShareDoarVida");

		heartObject = GameObject.FindGameObjectWithTag ("Heart");
		soundButton = GameObject.FindGameObjectWithTag ("SoundBtn");
		itemEquiped = GameObject.FindGameObjectWithTag ("ItemEquip");

		popUpS = PopUpStates.ingame;
	}



	// Update is called once per frame
	void Update () {
		// On mouse release, a ray from interfaceCam hits the nearest collider. That collider's
		// GameObject name selects one click flag, and any other name is ignored.
		if (Input.GetMouseButtonUp(0)) {
			// Clicked on something
			Ray ray = interfaceCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				switch(hit.collider.gameObject.name){
				case "Next":
					clickNext = true;
					break;
				case "Yes":
					clickYes = true;
					break;
				case "No":
					clickNo = true;
					break;
				case "ReplayWin":
					clickReplayWin = true;
					break;
				case "ReplayLose":
					clickReplayLose = true;
					break;
				case "SoundBtn":
					clickSound = true;
					break;
				case "MainMenu":
					clickMainMenu = true;
					break;
				case "UnPause":
					clickUnpause = true;
					break;
				case "PauseBtn":
					clickPause = true;
					break;

				case "Jogar":
					clickJogar = true;
					break;
				case "Doar":
					clickDoar = true;
					break;
				case "Share":
					clickShare = true;
					break;
				case "Fechar":
					clickFechar = true;
					break;
				}
			}
		}

		// The donation/share chain is separate from the popUpS chain below, so one frame can run a
		// branch from each.
		if (clickJogar){
			clickJogar = false;
			// Jogar sends the planoRecebeuVida panel to x 10 and revives the player at once
			// through receivedNewLife.
			iTween.MoveTo(planoRecebeuVida, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true));
			receivedNewLife();
		}
		else if (clickDoar){
			clickDoar = false;
			// Doar slides planoLose out, and on completion callShare brings in planoShareDoarVida.
			iTween.MoveTo(planoLose, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true,
			                                      "oncompletetarget",this.gameObject,"oncomplete","callShare"));
		}
		else if (clickFechar){
			clickFechar = false;
			Application.LoadLevel("1_lobby");
		}
		else if (clickShare){
			clickShare = false;

			// Builds the share dialog's post fields. afterFacebook then loads the lobby after 2 s,
			// whatever happens in the dialog.
			Dictionary<string, object> postParams = new Dictionary<string, object>();
			postParams.Add("link", "http://donor-campaign.example/");
			postParams.Add("name", "Seja um doador");
			postParams.Add("picture", "https://images.example/donor_post.jpg");
			postParams.Add("caption", "Seja um doador tambem.");
			postParams.Add("description", "Acesse o nosso site, conhe&ccedila o projeto e participe.");
			FacebookAndroid.showFacebookShareDialog(postParams);
			StartCoroutine(afterFacebook());
		}


		useButton = VCButtonBase.GetInstance("Interact");
		// Back branch for Escape, MainMenu or No. A win, lose or pause panel slides out, and its
		// callConfirm* callback brings in the confirm panel. A confirm panel slides out, and
		// callWin, callLose or callPause restores the panel it came from. popUpS changes only when
		// the 0.3 s slide completes.
		if (Input.GetKeyUp(KeyCode.Escape)|| clickMainMenu || clickNo){
			clickMainMenu = false;
			clickNo = false;

			switch(popUpS){
			case PopUpStates.ingame:
				break;
			case PopUpStates.lose:
				iTween.MoveTo(planoLose, iTween.Hash ("x",10, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true,
				                                      "oncompletetarget",this.gameObject,"oncomplete","callConfirmLose"));
				break;
			case PopUpStates.win:
				iTween.MoveTo(planoWin, iTween.Hash ("x",10, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true,
				                                     "oncompletetarget",this.gameObject,"oncomplete","callConfirmWin"));
				break;
			case PopUpStates.pause:
				iTween.MoveTo(planoPause, iTween.Hash ("x",10, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true,
				                                       "oncompletetarget",this.gameObject,"oncomplete","callConfirmPause"));
				break;
			case PopUpStates.confirmationWin:
				iTween.MoveTo(planoConfirm, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true, 
				                                         "oncompletetarget",this.gameObject,"oncomplete","callWin"));
				break;
			case PopUpStates.confirmationLose:
				iTween.MoveTo(planoConfirm, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true, 
				                                         "oncompletetarget",this.gameObject,"oncomplete","callLose"));
				break;
			case PopUpStates.confirmationPause:
				iTween.MoveTo(planoConfirm, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true, 
				                                         "oncompletetarget",this.gameObject,"oncomplete","callPause"));
				break;
			}
		}
		else if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.P) || clickNext || clickReplayLose || clickMainMenu || clickYes || clickUnpause || clickPause){
			clickNext = false;
			clickReplayLose = false;
			clickMainMenu = false;
			clickYes = false;
			clickUnpause = false;
			clickPause = false;

			switch(popUpS){
			case PopUpStates.ingame:
				// Pausing sets timeScale to 0. The slide passes ignoretimescale, so it still moves
				// while the game is frozen.
				iTween.MoveTo(planoPause, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true));
				Time.timeScale = 0;
				popUpS = PopUpStates.pause;
				break;
			case PopUpStates.lose:
				// The first matching digit in the loaded scene name picks a loader, tested in the
				// order 1, 2, then 3 or 4. A name containing "2" but not "1" loads LoadSpace. A
				// name with none of these digits loads nothing and leaves the panel up.
				string actualScene = Application.loadedLevelName;
				if (actualScene.Contains("1")){
					Application.LoadLevel("LoadSamurai");
				}
				else if (actualScene.Contains("2")){
					Application.LoadLevel("LoadSpace");
				}
				else if (actualScene.Contains("3") || actualScene.Contains("4")){
					Application.LoadLevel("LoadPirate");
				}
				break;
			case PopUpStates.win:
				Application.LoadLevel(nextScene);
				break;
			case PopUpStates.pause:
				iTween.MoveTo(planoPause, iTween.Hash ("x",10f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true));
				Time.timeScale = 1;
				popUpS = PopUpStates.ingame;
				break;
			// Yes on any confirmation leaves through LoadingScreenLevel.
			case PopUpStates.confirmationWin:
				Application.LoadLevel("LoadingScreenLevel");
				break;
			case PopUpStates.confirmationLose:
				Application.LoadLevel("LoadingScreenLevel");
				break;
			case PopUpStates.confirmationPause:
				Application.LoadLevel("LoadingScreenLevel");
				break;
			}
		}
		else if (Input.GetKeyUp(KeyCode.Backspace) || clickReplayWin || clickSound){


			clickReplayWin = false;
			clickSound = false;

			switch(popUpS){
			case PopUpStates.ingame:
				break;
			case PopUpStates.lose:
				break;
			case PopUpStates.win:
				string actualScene = Application.loadedLevelName;
				if (actualScene.Contains("1")){
					Application.LoadLevel("LoadSamurai");
				}
				else if (actualScene.Contains("2")){
					Application.LoadLevel("LoadSpace");
				}
				else if (actualScene.Contains("3") || actualScene.Contains("4")){
					Application.LoadLevel("LoadPirate");
				}
				break;
			case PopUpStates.pause:
				// Needs sm from Start. Turning sound on also restarts the soundtrack through its
				// WaitToStartSound component.
				if (sm.ligado){
					sm.desligaSom();
					soundButton.renderer.material= soundOff;
				} else{
					sm.ligaSom();
					soundButton.renderer.material= soundOn;
					soundtrack.GetComponent<WaitToStartSound>().playSound();
				}
				break;
			case PopUpStates.confirmationWin:
				break;
			case PopUpStates.confirmationLose:
				break;
			case PopUpStates.confirmationPause:
				break;
			}
		}
		else if (useButton.PressBeganThisFrame  && canShootCannon){
			cannonType.GetComponent<ShootSpaceCanon>().fire();
			StartCoroutine("enableShoot");
		}
	}

	IEnumerator afterFacebook(){
		
		yield return new WaitForSeconds(2f);
		
		Application.LoadLevel("1_lobby");
	}

	/// <summary>
	/// Started by its string name so that OnTriggerExit can cancel it with
	/// StopCoroutine("enableShoot"). That call stops only coroutines started by name.
	/// </summary>
	IEnumerator enableShoot(){
		canShootCannon = false;
		yield return new WaitForSeconds (1f);
		canShootCannon = true;
	}


	/// <summary>
	/// The callConfirm* methods are oncomplete targets of the slide-outs in Update. Each brings in
	/// planoConfirm and records which panel it replaced.
	/// </summary>
	public void callConfirmPause(){
		iTween.MoveTo(planoConfirm, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
		                                         "ignoretimescale",true));
		popUpS = PopUpStates.confirmationPause;
	}
	public void callConfirmWin(){
		iTween.MoveTo(planoConfirm, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
		                                         "ignoretimescale",true));
		popUpS = PopUpStates.confirmationWin;
	}
	public void callConfirmLose(){
		iTween.MoveTo(planoConfirm, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
		                                         "ignoretimescale",true));
		popUpS = PopUpStates.confirmationLose;
	}

	/// <summary>
	/// Called by the Crystal, ShipWheel and Katana pickups. won is set before the check, so a later
	/// callLose shows nothing. setScore runs after the 0.3 s slide, by which point the caller has
	/// already added bossValue.
	/// </summary>
	public void callWinScore(){
		won = true;
		if (!lose){
			iTween.MoveTo(planoWin, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
			                                     "ignoretimescale",true,"oncompletetarget",this.gameObject,"oncomplete","setScore"));
			popUpS = PopUpStates.win;
		}
	}

	/// <summary>
	/// Return target when No is pressed on a confirmation that replaced the win panel. It shows the
	/// panel again without calling setScore.
	/// </summary>
	public void callWin(){
		///tela win
		iTween.MoveTo(planoWin, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
		                                     "ignoretimescale",true));
		popUpS = PopUpStates.win;
	}

	public void callPause(){
		iTween.MoveTo(planoPause, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
		                                       "ignoretimescale",true));
		popUpS = PopUpStates.pause;
	}

	/// <summary>
	/// Mirrors callWinScore: sets lose and shows planoLose only if the level has not been won.
	/// </summary>
	public void callLose(){
		lose = true;
		if (!won){
			iTween.MoveTo(planoLose, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,
			                                      "ignoretimescale",true));
			popUpS = PopUpStates.lose;
		}
	}
	public void setScore(){
		scoreMaster.setWinPopUp();
	}
	/// <summary>
	/// Runs as the oncomplete of the Doar slide-out.
	/// </summary>
	public void callShare(){
		iTween.MoveTo(planoShareDoarVida, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear,"ignoretimescale",true));
	}

	public IEnumerator callShareOut(){
		yield return new WaitForSeconds (1);
		Application.LoadLevel("1_lobby");
	}

	/// <summary>
	/// Depth-first search that returns the first transform whose name matches, starting with gb
	/// itself, or null if none matches. An empty name falls back to "DEF_hand_R".
	/// </summary>
	Transform FindHandBone(GameObject gb, string boneName){
		if (boneName == string.Empty) boneName = "DEF_hand_R";
		if (gb.name == boneName) return gb.transform;
		foreach(Transform t in gb.transform) {
			Transform ret = FindHandBone(t.gameObject, boneName);
			// Unity's bool conversion on a Transform is false for null, so the search continues
			// with the next child.
			if (ret) return ret;
		}
		return null;
	}

	/// <summary>
	/// Leaving a RiseShield lowers it 5 s later. Leaving a SpaceCannon cancels any running cooldown
	/// before clearing canShootCannon; otherwise the cooldown would set it back to true after the
	/// player left. LockPatio colliders must also carry ShootSpaceCanon.
	/// </summary>
	void OnTriggerExit(Collider other){
		switch (other.gameObject.tag) { //switch com tags
		case "RiseShield":
			StartCoroutine(goShieldDown(other.gameObject));
			break;
		case "SpaceCannon":
			other.GetComponent<ShootSpaceCanon>().disablePlaneCommand();
			StopCoroutine("enableShoot");
			canShootCannon = false;
			break;
		case "LockPatio":
			other.GetComponent<ShootSpaceCanon>().disablePlaneCommand();
			break;
		}
	}

	IEnumerator goShieldDown(GameObject other){
		yield return new WaitForSeconds(5);
		other.GetComponent<RiseShield>().downShield();
	}

	/// <summary>
	/// Dispatches on the tag of the collider entered. The Cube* tags match and do nothing.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		switch (other.gameObject.tag) { //switch com tags
		case "CubeFront":
			break;
		case "CubeDown":
			break;
		case "CubeBack":
			break;
		case "CubeUp":
			break;
		case "WaterDead":
			StartCoroutine(moveToSpawnWater());
			break;

		case "MeleeWeaponEnemySamurai":
			// Melee hits count only while the attacker's EnemyController (found under its root)
			// reports attackTime, the player has health left and the level is not won. Each hit
			// plays a sound, subtracts damage, flashes red, and then calls interfaceHearts, which
			// may kill the player.
			if(other.transform.root.GetComponentInChildren<EnemyController>().attackTime && playerLife>0 && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgMeleeEnemySamurai;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "MeleeWeaponEnemySpace":
			if(other.transform.root.GetComponentInChildren<EnemyController>().attackTime && playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgMeleeEnemySpace;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "MeleeWeaponEnemyPirate":
			if(other.transform.root.GetComponentInChildren<EnemyController>().attackTime && playerLife>0 && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgMeleeEnemyPirate;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "MeleeWeaponBossSamurai":
			// Boss melee hits are gated on BossController.isAtk instead.
			if(other.transform.root.GetComponentInChildren<BossController>().isAtk && playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgBossMeleeSamurai;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "MeleeWeaponBossPirate":
			if(other.transform.root.GetComponentInChildren<BossController>().isAtk && playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgBossMeleePirate;
				applyDmg();
				interfaceHearts();
			}
			break;
		// Ranged hits need no attack-state check; touching the projectile is enough.
		case "RangeWeaponEnemySamurai":
			if(playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgRangeEnemySamurai;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "RangeWeaponEnemySpace":
			if(playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgRangeEnemySpace;
				applyDmg();
				interfaceHearts();
			}
			break;
		case "RangeWeaponBossSamurai":
			if(playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgBossRangeSamurai;
				applyDmg();
				interfaceHearts();}
			break;
		case "GoTeleport":
			// Runs the teleport coroutine on this component, so it stops if this object is
			// disabled.
			StartCoroutine(other.gameObject.GetComponent<GoInside>().makeTeleport());
			break;

		// Explosions skip applyDmg, so they cause no red flash.
		case "Explosion":
			if(playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgExplosion;
				interfaceHearts();
			}
			break;
		case "ExplosionBossPirate":
			if(playerLife>0  && !won){
				audio.clip= hitSound;
				audio.Play();
				playerLife = playerLife - dmgExplosionBossPirate;
				interfaceHearts();
			}
			break;

		case "Heart":
			///pegar coracao e fazer interface
			audio.clip= bottleSound;
			audio.Play();
			// At 60 health, 60 + 30 = 90 fits, so health becomes 90.
			if (lifeAdd + playerLife <= 100){
				playerLife = playerLife + lifeAdd;
			} else{
				playerLife = 100;
			}
			interfaceHearts();
			Instantiate(getHeartParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.receiveScore(lifeValue);
			break;
		// A coin adds coinsValue, counts one coin and is destroyed.
		case "Coin":
			audio.clip= coinSound;
			audio.Play();
			scoreMaster.receiveScore(coinsValue);
			scoreMaster.receiveCoins();
			Destroy(other.gameObject);
			break;
		// Each grape reports its own slot number to scoreMaster, adds collectableValue and grants
		// one spare life.
		case "GrapeCollect1":
			audio.clip= bottleSound;
			audio.Play();
			scoreMaster.receiveCollect(1);
			scoreMaster.receiveScore(collectableValue);
			qtdLifes = qtdLifes + 1;
			lifeQtdText.text = "x " + qtdLifes.ToString();
			Destroy(other.gameObject);
			break;
		case "GrapeCollect2":
			audio.clip= bottleSound;
			audio.Play();
			scoreMaster.receiveCollect(2);
			scoreMaster.receiveScore(collectableValue);
			qtdLifes = qtdLifes + 1;
			lifeQtdText.text = "x " + qtdLifes.ToString();
			Destroy(other.gameObject);
			break;
		case "GrapeCollect3":
			audio.clip= bottleSound;
			audio.Play();
			scoreMaster.receiveCollect(3);
			scoreMaster.receiveScore(collectableValue);
			qtdLifes = qtdLifes + 1;
			lifeQtdText.text = "x " + qtdLifes.ToString();
			Destroy(other.gameObject);
			break;
		case "GrapeCollect4":
			audio.clip= bottleSound;
			audio.Play();
			scoreMaster.receiveCollect(4);
			scoreMaster.receiveScore(collectableValue);
			qtdLifes = qtdLifes + 1;
			lifeQtdText.text = "x " + qtdLifes.ToString();
			Destroy(other.gameObject);
			break;
		case "GrapeCollect5":
			audio.clip= bottleSound;
			audio.Play();
			scoreMaster.receiveCollect(5);
			scoreMaster.receiveScore(collectableValue);
			qtdLifes = qtdLifes + 1;
			lifeQtdText.text = "x " + qtdLifes.ToString();
			Destroy(other.gameObject);
			break;

		// Hidden objects set scoreMaster.specialObject before calling gotSpecialItem. Only the
		// sound differs between the three.
		case "Sushi":
			audio.clip= hiddenObjSamSound;
			audio.Play();
			scoreMaster.specialObject = true;
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.gotSpecialItem();
			break;
		case "PirateHat":
			audio.clip= hiddenObjPirSound;
			audio.Play();
			scoreMaster.specialObject = true;
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.gotSpecialItem();
			break;
		case "Planet":
			audio.clip= hiddenObjSpcSound;
			audio.Play();
			scoreMaster.specialObject = true;
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.gotSpecialItem();
			break;

		// Equips the card icon and sends a guide arrow from the pickup to posCard over 2 s. The
		// arrow straightens within 1 s, and its "up" message is sent to the arrow when the move
		// ends.
		case "Card":
			audio.clip= bottleSound;
			audio.Play();
			itemEquiped.renderer.material = itemCard;
			itemEquiped.renderer.enabled = true;
			gotCard = true;

			GameObject arrowGo = Instantiate(arrow,other.transform.position,arrow.transform.rotation) as GameObject;

			iTween.MoveTo(arrowGo, iTween.Hash("position", posCard, "time", 2f,"easetype", iTween.EaseType.linear, "oncompletetarget", 
			                                   arrowGo, "oncomplete", "up","orienttopath",false));
			iTween.RotateTo(arrowGo, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1f,"easetype", iTween.EaseType.linear));

			arrowHelper = arrowGo;

			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			
			Destroy(other.gameObject);
			break;

		// A boss item ends the level. The win panel is shown, then bossValue is added and the game
		// saved within this same call.
		case "Crystal":
			audio.clip= bottleSound;
			audio.Play();
			callWinScore();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.receiveScore(bossValue);
			scoreMaster.saveGame();
			break;
		case "ShipWheel":
			audio.clip= bottleSound;
			audio.Play();
			callWinScore();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.receiveScore(bossValue);
			scoreMaster.saveGame();
			break;

		// Same arrow as the card, but aimed at posTable, and the main camera pans to the table.
		case "Map":
			audio.clip= bottleSound;
			audio.Play();
			itemEquiped.renderer.material = itemMap;
			itemEquiped.renderer.enabled = true;
			gotMap = true;
			
			GameObject arrowGo3 = Instantiate(arrow,other.transform.position,arrow.transform.rotation) as GameObject;
			
			iTween.MoveTo(arrowGo3, iTween.Hash("position", posTable, "time", 2f,"easetype", iTween.EaseType.linear, "oncompletetarget", 
			                                    arrowGo3, "oncomplete", "up","orienttopath",false));
			iTween.RotateTo(arrowGo3, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1f,"easetype", iTween.EaseType.linear));
			
			arrowHelper = arrowGo3;
						Camera.mainCamera.GetComponent<CameraItens>().cameraMoveTable();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			
			Destroy(other.gameObject);
			break;
		case "Compass":
			audio.clip= bottleSound;
			audio.Play();
			itemEquiped.renderer.material = itemCompass;
			itemEquiped.renderer.enabled = true;
			gotCompass = true;



			GameObject arrowGo2 = Instantiate(arrow,other.transform.position,arrow.transform.rotation) as GameObject;

			// These tweens ignore timescale, so the arrow keeps moving while the game is paused.
			iTween.MoveTo(arrowGo2, iTween.Hash("position", posTable, "time", 2f,"easetype", iTween.EaseType.linear, "oncompletetarget", arrowGo2, "oncomplete", "up","orienttopath",false,
			                                    "ignoretimescale",true));
			iTween.RotateTo(arrowGo2, iTween.Hash("rotation", new Vector3(0,0,0), "time", 1f,"easetype", iTween.EaseType.linear,
			                                      "ignoretimescale",true));

			arrowHelper = arrowGo2;

			Camera.mainCamera.GetComponent<CameraItens>().cameraMoveTable();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);

			Destroy(other.gameObject);
			// Destroying lockPatio requires it to be assigned in the inspector.
			Destroy(lockPatio.gameObject);
			break;
		// gotKey is what lets OpenDoor work. The camera pans toward the door.
		case "Key":
			audio.clip= bottleSound;
			audio.Play();
			itemEquiped.renderer.material = itemKey;
			itemEquiped.renderer.enabled = true;
			gotKey = true;

			Camera.mainCamera.GetComponent<CameraItens>().cameraMoveDoor();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);

			Destroy(other.gameObject);
			break;

		case "Katana":
			audio.clip= bottleSound;
			audio.Play();
			callWinScore();
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);
			scoreMaster.receiveScore(bossValue);
			scoreMaster.saveGame();
			break;

		case "AmmoBomb":
			audio.clip= ammoSound;
			audio.Play();
			itemEquiped.renderer.material = itemAmmo;
			itemEquiped.renderer.enabled = true;
			gotBombAmmo = true;
			Instantiate(getItemParty, other.transform.position,other.transform.rotation);
			Destroy(other.gameObject);

			break;
		case "RiseShield":
			other.GetComponent<RiseShield>().upShield();
			break;

		// Remembers which cannon Update should fire.
		case "SpaceCannon":
			other.GetComponent<ShootSpaceCanon>().enablePlaneCommand();	
			cannonType = other.gameObject;
			canShootCannon= true;
			break;
		
		case "LockPatio":
			other.GetComponent<ShootSpaceCanon>().enablePlaneCommand();
			break;
			
			
		case "OpenDoor":
			// gotKey stays set, so every later entry repeats the swap to the open door.
			if (gotKey){
				audio.clip= doorOpenSound;
				audio.Play();
				///animacao abrir porta
				portaAberta.SetActive(true);
				portaFechada.SetActive(false);
				itemEquiped.renderer.enabled = false;
			}
			break;
		// Priority is compass, then map, then card. Only gotCompass is cleared, so the map and
		// card branches repeat on each entry while their flags remain set. The compass branch
		// moves the camera to the key, and the map branch activates bossTrigger.
		case "Table":
			if (gotCompass){
				gotCompass = false;
				tableCompass.SetActive(true);
				arrowHelper.SetActive(false);
				itemEquiped.renderer.enabled = false;
				Camera.mainCamera.GetComponent<CameraItens>().cameraMoveKey();
			} else if (gotMap){
				tableMap.SetActive(true);
				itemEquiped.renderer.enabled = false;
				arrowHelper.SetActive(false);
				bossTrigger.SetActive(true);
			} else if (gotCard){
				tableCardOff.SetActive(false);
				tableCardOn.SetActive(true);
				putCardOnTable = true;
			}
			break;
		}
	}

	/// <summary>
	/// Logs the distance once, then waits 2.1 s with nothing after the wait.
	/// </summary>
	public IEnumerator checkDistance(){
		float distancia = Vector3.Distance(posTable.position, this.gameObject.transform.position);
		Debug.Log(distancia);

		yield return new WaitForSeconds(2.1f);
	}

	/// <summary>
	/// The collider is disabled first so the coin cannot trigger again. The coin is then pulled to
	/// 0.5 above the first child within 0.1 s and destroyed at 0.2 s.
	/// </summary>
	IEnumerator magnetCoin(GameObject coin){

		coin.GetComponent<SphereCollider>().enabled = false;
		iTween.MoveTo(coin.gameObject, iTween.Hash("position", new Vector3(
			this.gameObject.transform.GetChild(0).position.x,
			this.gameObject.transform.GetChild(0).position.y + 0.5f,
			this.gameObject.transform.GetChild(0).position.z), 
		                                      "time", 0.1f,"easetype", iTween.EaseType.linear,
		                                      "islocal",false));
		yield return new WaitForSeconds(0.2f);
		Destroy(coin.gameObject);
	}

	void applyDmg(){
		StartCoroutine(dmgEffects());
	}

	public void disableCard(){
		itemEquiped.renderer.enabled = false;
		arrowHelper.SetActive(false);
	}

	/// <summary>
	/// Tints the first body material and the head red for 0.1 s, then sets both to white rather
	/// than to their earlier colour.
	/// </summary>
	IEnumerator dmgEffects(){
		bodyPlayer.renderer.materials[0].SetColor("_Color", Color.red);
		headPlayer.renderer.material.SetColor("_Color", Color.red);
		yield return new WaitForSeconds (0.1f);
		bodyPlayer.renderer.materials[0].SetColor("_Color", Color.white);
		headPlayer.renderer.material.SetColor("_Color", Color.white);
	}

	/// <summary>
	/// Bands: 100 gives heart1, 80 to 99 heart2, 60 to 79 heart3, 40 to 59 heart4, 20 to 39 heart5,
	/// and anything lower, including negatives, heart6. At 55, only the 40 to 59 test passes, so
	/// heart4 is used.
	/// </summary>
	void interfaceHearts(){
		if (playerLife == 100){
			heartObject.renderer.material = heart1;
		} else if (playerLife< 100 && playerLife >=80){
			heartObject.renderer.material = heart2;
		}
		else if (playerLife< 80 && playerLife >=60){
			heartObject.renderer.material = heart3;
		}
		else if (playerLife< 60 && playerLife >=40){
			heartObject.renderer.material = heart4;
		}
		else if (playerLife< 40 && playerLife >=20){
			heartObject.renderer.material = heart5;		}
		else {
			heartObject.renderer.material = heart6;
		}

		if (playerLife <= 0){


			// With spare lives, one is spent, the death animation and particles play, and
			// moveToSpawPoint respawns the player 3 s later. Going from qtdLifes 1 to 0 still
			// respawns; the next death then falls into the branch below.
			if(qtdLifes > 0){
				qtdLifes = qtdLifes -1;
				lifeQtdText.text = "x " + qtdLifes.ToString();

				audio.clip= deathSound;
				audio.Play();
				this.gameObject.GetComponent<Movement>().MORRAAAAAA();
				Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
				StartCoroutine(moveToSpawPoint());
			} else{

				// Random.Range(0,100) on ints yields 0 to 99, so 70 of the 100 values pass rand <
				// 70. The donation path shows planoRecebeuVida without changing popUpS; revival
				// waits for the Jogar click.
				int rand = Random.Range(0,100);
				if (rand >= 0 && rand < 70 && !receivedDonation){//70% chance de receber vida

					qtdLifes = 0;
					lifeQtdText.text = "x " + qtdLifes.ToString();
					receivedDonation = true;
					iTween.MoveTo(planoRecebeuVida, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear));
					audio.clip= deathSound;
					audio.Play();
					this.gameObject.GetComponent<Movement>().MORRAAAAAA();
					Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);

				} else if (rand >= 70 || receivedDonation){//30

					qtdLifes = 0;
					lifeQtdText.text = "x " + qtdLifes.ToString();
					// Setting popUpS to lose lets Return or ReplayLose reload the world loader and
					// Escape bring up the confirm panel.
					popUpS = PopUpStates.lose;
					audio.clip= deathSound;
					audio.Play();
					this.gameObject.GetComponent<Movement>().MORRAAAAAA();
					Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
					iTween.MoveTo(planoLose, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear));
				}
			}
			}}

	/// <summary>
	/// After 3 s: particles at the body, Movement.VIVAAAAA, the root moved to spawPoint1, respawn
	/// effects, and full health. The redraw at 100 cannot trigger another death.
	/// </summary>
	IEnumerator moveToSpawPoint(){
		yield return new WaitForSeconds(3f);
		Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
		this.gameObject.GetComponent<Movement>().VIVAAAAA();
		this.transform.root.transform.position = spawPoint1.transform.position;
		Instantiate(respawnParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
		audio.clip= respawSound;
		audio.Play();
		playerLife = 100;
		interfaceHearts();
	}

	/// <summary>
	/// Same revival as moveToSpawPoint but without the delay or the decrement. Called from the
	/// Jogar click.
	/// </summary>
	void receivedNewLife(){		Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
		this.gameObject.GetComponent<Movement>().VIVAAAAA();this.transform.root.transform.position = spawPoint1.transform.position;
		Instantiate(respawnParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
		audio.clip= respawSound;
		audio.Play();
		playerLife = 100;
		interfaceHearts();}

	/// <summary>
	/// Yields once before running. Unlike a health death, a water death with spare lives respawns
	/// immediately and never calls MORRAAAAAA.
	/// </summary>
	IEnumerator moveToSpawnWater(){
		yield return new WaitForSeconds(0);
		if(qtdLifes > 0){
			qtdLifes = qtdLifes -1;
			lifeQtdText.text = "x " + qtdLifes.ToString();


			audio.clip= deathSound;
			audio.Play();
			Instantiate(waterSplashParticle, this.transform.root.transform.position,this.transform.root.transform.rotation);
			this.transform.root.transform.position = spawPoint1.transform.position;
			Instantiate(respawnParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
			audio.clip= respawSound;
			audio.Play();
			playerLife = 100;
			interfaceHearts();
		} else{
			Instantiate(waterSplashParticle, this.transform.root.transform.position,this.transform.root.transform.rotation);

			int rand = Random.Range(0,100);
			// The donation branch here also respawns at once while showing planoRecebeuVida. A
			// later Jogar click then runs receivedNewLife as well.
			if (rand >= 0 && rand < 70 && !receivedDonation){//70% chance de receber vida
				qtdLifes = 0;
				lifeQtdText.text = "x " + qtdLifes.ToString();

				
				receivedDonation = true;
				iTween.MoveTo(planoRecebeuVida, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear));
				audio.clip= deathSound;
				audio.Play();
				
				this.transform.root.transform.position = spawPoint1.transform.position;
				Instantiate(respawnParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
				audio.clip= respawSound;
				audio.Play();
				playerLife = 100;
				interfaceHearts();
			} else if (rand >= 70 || receivedDonation){//30
				// Out of lives with no donation: the death plays and the lose panel comes in. The
				// player is not moved to a spawn point.
				qtdLifes = 0;
				lifeQtdText.text = "x " + qtdLifes.ToString();
				popUpS = PopUpStates.lose;
				audio.clip= deathSound;
				audio.Play();
				this.gameObject.GetComponent<Movement>().MORRAAAAAA();


				Instantiate(deathParty, this.transform.root.transform.position,this.transform.root.transform.rotation);
				iTween.MoveTo(planoLose, iTween.Hash ("x",2.0684f, "time",0.3f, "easetype",iTween.EaseType.linear));
			}
		}
	}}
