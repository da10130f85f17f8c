/*
 * Drives a three-screen lobby: a main menu for picking the player's sex, an options screen for
 * sound, and a chapter menu for picking an adventure. Start waits one second, then reads saved
 * scores, special items and collectibles from PlayerPrefs to work out which chapters are unlocked
 * and to set the medals and text. Update turns mouse-up raycasts into click flags and combines
 * them with key presses to move between states held in mS. While the camera is tweening between
 * screens, mS is nothingState. The iTween completion callbacks goMainMenu and goCharacterMenu then
 * set the next state. The public mouseOver methods and the arrow keys update chapterSelect and
 * goLevel, and Return or P later uses goLevel to choose which scene to load.
 */
using UnityEngine;
using System.Collections;

public class LobbyController : MonoBehaviour {
	private bool gotSpecialItemSamurai;
	private int chapterSamuraiScore, collectiblesAmountSamurai;

	/// <summary>
	/// Start unlocks the space chapter only when the saved samurai score is nonzero, and the pirate
	/// chapter only when the saved space score is nonzero.
	/// </summary>
	private bool isChapterSpaceUnlock;
	private bool gotSpecialItemSpace;
	private int chapterSpaceScore, collectiblesAmountSpace;

	private bool isChapterPirateUnlock;
	private bool gotSpecialItemPirate;
	private int chapterPirateScore, collectibleAmountPirate;

	/// <summary>
	/// Number of the five collectibles per chapter whose saved flag equals 1, so each ends in the
	/// range 0 to 5.
	/// </summary>
	private int contSamurai, contSpace, contPirate;

	public Camera mainCam;
	public GameObject boy, girl;
	public Transform boyPos, girlPos;
	/// <summary>
	/// The first three objects form the male lineup and the last three the female lineup. The
	/// main-menu confirm shows one lineup and hides the other, and goMainMenu hides all six.
	/// </summary>
	public GameObject samurai, spaceMan, pirate, ninja, spaceWoman, pirateFemale;

	/// <summary>
	/// Effect prefab spawned at the samurai, spaceMan and pirate positions whenever the lineup is
	/// swapped or hidden.
	/// </summary>
	public GameObject partyChangeChars;

	/// <summary>
	/// Material assigned to each medal slot the saved score has earned. Slots that are not earned
	/// keep whatever material they already had.
	/// </summary>
	public Material goldMedal;

	public GameObject samuraiInfos;
	/// <summary>
	/// Start indexes elements 0, 1 and 2, so each medal array needs at least three entries. Slot 0
	/// is the lowest tier and slot 2 the highest.
	/// </summary>
	public GameObject[] samuraiMedal;
	public GameObject samuraiItem;
	public TextMesh samuraiCollectText, samuraiScoreText;
	public Material samuraiItemOn;

	public GameObject spaceManInfos, spaceManInfosBlocked;
	public GameObject[] spaceMedal;
	public GameObject spaceItem;
	public TextMesh spaceCollectText, spaceScoreText;
	public Material spaceItemOn;

	public GameObject pirateInfos, pirateInfosBlocked;
	public GameObject[] pirateMedal;
	public GameObject pirateItem;
	public TextMesh pirateCollectText, pirateScoreText;
	public Material pirateItemOn;

	public GameObject arrow;
	public GameObject tvScreen;
	/// <summary>
	/// The TV object switches to optionScreen when options open and back to mainScreen when they
	/// close.
	/// </summary>
	public Material mainScreen, optionScreen;
	public GameObject soundOn, soundOff;
	public GameObject backButton;

	/// <summary>
	/// While mS is nothingState, every branch of Update's state switches does nothing, so input is
	/// ignored until a tween callback sets a real state.
	/// </summary>
	private enum MenuState {
		mainMenu,
		optionsMenu,
		characterMenu,
		nothingState
	}

	/// <summary>
	/// Starts as mainMenu, the enum default, so the main-menu input works even before Start's
	/// one-second wait ends.
	/// </summary>
	private MenuState mS;

	/// <summary>
	/// Remembers the last sound choice so that reopening options shows the matching icon.
	/// </summary>
	public bool isSoundOn = true;
	public bool characterMale = true;
	/// <summary>
	/// Highlighted chapter, 1 to 3, whether or not that chapter is locked. The arrow-key handling
	/// steps through it one chapter at a time.
	/// </summary>
	public int chapterSelect = 1;

	/// <summary>
	/// Chapter scene that confirm will load: 1 samurai, 2 space, 3 pirate. A value of 0 means the
	/// highlighted chapter is locked, and confirm does nothing.
	/// </summary>
	public int goLevel = 0;

	public GameObject instrMainMenu,instrOptions, instrChapter,instrSelecionePersonagem,instrSomOnOff,instrSelecioneAventura;

	/// <summary>
	/// Scores are compared with &gt;=. For example, a samurai score of 6000 is below 10000 but at
	/// least 5000, so medal slots 0 and 1 get the gold material.
	/// </summary>
	public int goldMedalScoreSamurai = 10000;
	public int silverMedalScoreSamurai = 5000;
	public int bronzeMedalScoreSamurai = 3000;

	public int goldMedalScoreSpace = 10000;
	public int silverMedalScoreSpace = 5000;
	public int bronzeMedalScoreSpace = 3000;

	public int goldMedalScorePirate = 10000;
	public int silverMedalScorePirate = 5000;
	public int bronzeMedalScorePirate = 3000;

	public Animator boyAnimator,girlAnimator;
	public Animator samuraiAnimator, ninjaAnimator, spaceManAnimator, spaceWomanAnimator,pirateMaleAnimator, pirateFemaleAnimator;
	public AudioClip boySelected,girlSelected,selected;

	private SoundManager sm;

	IEnumerator Start () {
		// Resets the saved sex to 0, which matches the default characterMale = true and the
		// arrow's starting choice.
		PlayerPrefs.SetInt("PlayerSex",0);
		yield return new WaitForSeconds(1.0f);

		// sm stays null until this line runs, so the options sound toggles need Start to have
		// passed its wait.
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		// GetInt returns 0 for a missing key, so a fresh save reads every score as 0 and leaves
		// both later chapters locked.
		chapterSamuraiScore = PlayerPrefs.GetInt("SamuraiScore");
		chapterSpaceScore = PlayerPrefs.GetInt("SpaceScore");
		chapterPirateScore = PlayerPrefs.GetInt("PirateScore");

		if(chapterSamuraiScore == 0) {
			isChapterSpaceUnlock = false;
			isChapterPirateUnlock = false;
		} else {
			isChapterSpaceUnlock = true;
		}

		// Runs after the samurai check and decides the pirate unlock by the space score alone,
		// overwriting the value the first check set.
		if(chapterSpaceScore == 0) {
			isChapterPirateUnlock = false;
		} else {
			isChapterPirateUnlock = true;
		}

		// Each tier also colours the slots below it. Gold colours slots 0 to 2, silver slots 0 and
		// 1, and bronze slot 0 only. A score below the bronze threshold changes no slot.
		if(chapterSamuraiScore >= goldMedalScoreSamurai) {
			samuraiMedal[2].renderer.material = goldMedal;
			samuraiMedal[1].renderer.material = goldMedal;
			samuraiMedal[0].renderer.material = goldMedal;
		} else if(chapterSamuraiScore < goldMedalScoreSamurai && chapterSamuraiScore >= silverMedalScoreSamurai ) {
			samuraiMedal[1].renderer.material = goldMedal;
			samuraiMedal[0].renderer.material = goldMedal;
		} else if(chapterSamuraiScore < silverMedalScoreSamurai && chapterSamuraiScore >= bronzeMedalScoreSamurai) {
			samuraiMedal[0].renderer.material = goldMedal;
		}

		if(chapterSpaceScore >= goldMedalScoreSpace) {
			spaceMedal[2].renderer.material = goldMedal;
			spaceMedal[1].renderer.material = goldMedal;
			spaceMedal[0].renderer.material = goldMedal;
		} else if(chapterSpaceScore < goldMedalScoreSpace && chapterSpaceScore >= silverMedalScoreSpace ) {
			spaceMedal[1].renderer.material = goldMedal;
			spaceMedal[0].renderer.material = goldMedal;
		} else if(chapterSpaceScore < silverMedalScoreSpace && chapterSpaceScore >= bronzeMedalScoreSpace) {
			spaceMedal[0].renderer.material = goldMedal;
		}

		if(chapterPirateScore >= goldMedalScorePirate) {
			pirateMedal[2].renderer.material = goldMedal;
			pirateMedal[1].renderer.material = goldMedal;
			pirateMedal[0].renderer.material = goldMedal;
		} else if(chapterPirateScore < goldMedalScorePirate && chapterPirateScore >= silverMedalScorePirate ) {
			pirateMedal[1].renderer.material = goldMedal;
			pirateMedal[0].renderer.material = goldMedal;
		} else if(chapterPirateScore < silverMedalScorePirate && chapterPirateScore >= bronzeMedalScorePirate) {
			pirateMedal[0].renderer.material = goldMedal;
		}

		// Only a saved value of exactly 1 counts as collected. A missing key reads as 0 and leaves
		// the item's default material.
		if(PlayerPrefs.GetInt("SamuraiSpecialItem") == 1) {
			gotSpecialItemSamurai = true;
			samuraiItem.renderer.material = samuraiItemOn;
		}

		if(PlayerPrefs.GetInt("SpaceSpecialItem") == 1) {
			gotSpecialItemSpace = true;
			spaceItem.renderer.material = spaceItemOn;
		}

		if(PlayerPrefs.GetInt("PirateSpecialItem") == 1) {
			gotSpecialItemPirate = true;
			pirateItem.renderer.material = pirateItemOn;
		}

		// Checks the keys with suffixes 1 to 5 for each chapter. For example, if
		// SamuraiCollectible2, 4 and 5 hold 1, contSamurai ends at 3 and the text later shows
		// "3/5".
		for (int i = 1; i <= 5; i++) {
			string idSam = "SamuraiCollectible" + i.ToString();
			string idSpa = "SpaceCollectible" + i.ToString();
			string idPir = "PirateCollectible" + i.ToString();

			if(PlayerPrefs.GetInt(idSam) == 1) {
				contSamurai++;
			}

			if(PlayerPrefs.GetInt(idSpa) == 1) {
				contSpace++;
			}

			if(PlayerPrefs.GetInt(idPir) == 1) {
				contPirate++;
			}
		}

		samuraiScoreText.text = chapterSamuraiScore.ToString();
		spaceScoreText.text = chapterSpaceScore.ToString();
		pirateScoreText.text = chapterPirateScore.ToString();

		samuraiCollectText.text = contSamurai.ToString() + "/5";
		spaceCollectText.text = contSpace.ToString() + "/5";
		pirateCollectText.text = contPirate.ToString() + "/5";
	}

	/// <summary>
	/// Clears the animator flag 0.34 seconds after confirm sets it. This returns the parameter to
	/// false so the next confirm can set it again.
	/// </summary>
	IEnumerator disableAnimBoy() {
		yield return new WaitForSeconds(.34f);
		boyAnimator.SetBool("isSexSelected", false);
	}
	
	IEnumerator disableAnimGirl() {
		yield return new WaitForSeconds(.34f);
		girlAnimator.SetBool("isSexSelected", false);
	}

	/// <summary>
	/// Works only on the main menu. The sound plays only when the choice actually changes from
	/// female to male. The saved PlayerSex is updated right away.
	/// </summary>
	public void mouseOverPlayerMale() {
		if(mS == MenuState.mainMenu) {
			if(!characterMale) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			arrow.transform.position = boyPos.position;
			characterMale = true;
			PlayerPrefs.SetInt("PlayerSex",0);
		}
	}
	
	public void mouseOverPlayerFemale() {
		if(mS == MenuState.mainMenu) {
			if(characterMale) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			arrow.transform.position = girlPos.position;
			characterMale = false;
			PlayerPrefs.SetInt("PlayerSex",1);
		}
	}

	/// <summary>
	/// Chapter 1 is never locked, so goLevel is always 1 here. The sound test uses goLevel rather
	/// than chapterSelect, so it stays silent when the samurai chapter is already the one that will
	/// load.
	/// </summary>
	public void mouseOverSamuraiMale() {
		if(mS == MenuState.characterMenu) {
			if(goLevel != 1) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			// Both the normal and the blocked panels of the other chapters are turned off, so
			// exactly one chapter panel stays visible.
			samuraiInfos.SetActive(true);
			
			spaceManInfos.SetActive(false);
			spaceManInfosBlocked.SetActive(false);
			
			pirateInfos.SetActive(false);
			pirateInfosBlocked.SetActive(false);
			spaceManAnimator.SetBool("isSelected",false);
			pirateMaleAnimator.SetBool("isSelected",false);
			
			samuraiAnimator.SetBool("isSelected",true);
			
			goLevel = 1;
			chapterSelect = 1;
		}
	}
	
	/// <summary>
	/// Female counterpart of the samurai hover. It shows the same samuraiInfos panel but drives the
	/// female animators.
	/// </summary>
	public void mouseOverNinjaFemale() {
		if(mS == MenuState.characterMenu) {
			if(goLevel != 1) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			samuraiInfos.SetActive(true);
			
			spaceManInfos.SetActive(false);
			spaceManInfosBlocked.SetActive(false);
			
			pirateInfos.SetActive(false);
			pirateInfosBlocked.SetActive(false);
			
			spaceWomanAnimator.SetBool("isSelected",false);
			pirateFemaleAnimator.SetBool("isSelected",false);
			
			ninjaAnimator.SetBool("isSelected",true);
			
			goLevel = 1;
			chapterSelect = 1;
		}
	}

	/// <summary>
	/// A locked space chapter shows the blocked panel and sets goLevel to 0, so confirm stays inert
	/// while it is highlighted. chapterSelect still becomes 2 either way.
	/// </summary>
	public void mouseOverSpaceMale() {
		if(mS == MenuState.characterMenu) {
			if(chapterSelect != 2) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			if(isChapterSpaceUnlock) {
				spaceManInfos.SetActive(true);
				goLevel = 2;
			} else
			{
				spaceManInfosBlocked.SetActive(true);
				goLevel = 0;
			}
			pirateInfos.SetActive(false);
			samuraiInfos.SetActive(false);
			pirateInfosBlocked.SetActive(false);
			pirateMaleAnimator.SetBool("isSelected",false);
			samuraiAnimator.SetBool("isSelected",false);
			
			spaceManAnimator.SetBool("isSelected",true);
			
			chapterSelect = 2;
		}
	}

	public void mouseOverSpaceFemale() {
		if(mS == MenuState.characterMenu) {
			if(chapterSelect != 2) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			if(isChapterSpaceUnlock) {
				spaceManInfos.SetActive(true);
				goLevel = 2;
			} else
			{
				spaceManInfosBlocked.SetActive(true);
				goLevel = 0;
			}

			pirateInfos.SetActive(false);
			samuraiInfos.SetActive(false);
			pirateInfosBlocked.SetActive(false);
			
			pirateFemaleAnimator.SetBool("isSelected",false);
			ninjaAnimator.SetBool("isSelected",false);
			
			spaceWomanAnimator.SetBool("isSelected",true);
			
			chapterSelect = 2;
		}
	}
	
	/// <summary>
	/// Pirate counterpart of the space hover. The unlock test reads isChapterPirateUnlock, which
	/// Start derives only from the saved space score.
	/// </summary>
	public void mouseOverPirateMale() {
		if(mS == MenuState.characterMenu) {
			if(chapterSelect != 3) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			spaceManInfos.SetActive(false);
			spaceManInfosBlocked.SetActive(false);
			samuraiInfos.SetActive(false);
			if(isChapterPirateUnlock) {
				pirateInfos.SetActive(true);
				goLevel = 3;
			} else {
				pirateInfosBlocked.SetActive(true);
				goLevel = 0;
			}
			chapterSelect = 3;
			spaceManAnimator.SetBool("isSelected",false);
			samuraiAnimator.SetBool("isSelected",false);
						
			pirateMaleAnimator.SetBool("isSelected",true);
		}
	}
	
	public void mouseOverPirateFemale() {
		if(mS == MenuState.characterMenu) {
			if(chapterSelect != 3) {
				this.audio.clip = selected;
				this.audio.Play();
			}
			spaceManInfos.SetActive(false);
			spaceManInfosBlocked.SetActive(false);
			samuraiInfos.SetActive(false);
			if(isChapterPirateUnlock) {
				pirateInfos.SetActive(true);
				goLevel = 3;
			} else {
				pirateInfosBlocked.SetActive(true);
				goLevel = 0;
			}
			spaceWomanAnimator.SetBool("isSelected",false);
			ninjaAnimator.SetBool("isSelected",false);
						
			pirateFemaleAnimator.SetBool("isSelected",true);
			chapterSelect = 3;
		}
	}

	/// <summary>
	/// Set by the raycast block below and consumed by the input branches further down in the same
	/// Update call. Each branch that reads a flag resets it to false, so one click triggers one
	/// action.
	/// </summary>
	bool clickPlayerMale = false;
	bool clickPlayerFemale = false;

	bool clickSamuraiMale = false;
	bool clickNinjaFemale = false;
	bool clickSpaceMale = false;
	bool clickSpaceFemale = false;
	bool clickPirateMale = false;
	bool clickPirateFemale = false;

	bool clickTv = false;
	bool clickBackTv = false;
	bool clickBackCharacter = false;

	bool clickSoundOn = false;
	bool clickSoundOff = false;

	// Update is called once per frame
	void Update () {

		// Clicks act on mouse release. The ray is cast from Camera.main, not from mainCam.
		if(Input.GetMouseButtonUp (0)) {
			Ray screenMouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayHit;

			if (Physics.Raycast (screenMouseRay, out rayHit)) {
				// Targets are matched by GameObject name, so renaming any of these scene objects
				// silently disables its click.
				switch(rayHit.collider.gameObject.name) {
				case "Prefab_generic_F":
					if(mS == MenuState.mainMenu) {
						clickPlayerFemale = true;
					}
					break;
				case "Prefab_generic_M":
					if(mS == MenuState.mainMenu) {
						clickPlayerMale = true;
					}
					break;
				case "Prefab_ninja_F":
					if(mS == MenuState.characterMenu) {
						clickNinjaFemale = true;
					}
					break;
				case "Prefab_pirate_F":
					if(mS == MenuState.characterMenu) {
						clickPirateFemale = true;
					}
					break;
				case "Prefab_pirate_M":
					if(mS == MenuState.characterMenu) {
						clickPirateMale = true;
					}
					break;
				case "Prefab_astronaut_F":
					if(mS == MenuState.characterMenu) {
						clickSpaceFemale = true;
					}
					break;
				case "Prefab_astronaut_M":
					if(mS == MenuState.characterMenu) {
						clickSpaceMale = true;
					}
					break;
				case "Prefab_samurai_M":
					if(mS == MenuState.characterMenu) {
						clickSamuraiMale = true;
					}
					break;
				// One back button serves two screens. The current state decides which flag it
				// raises.
				case "BackButton":
					if(mS == MenuState.characterMenu) {
						clickBackCharacter = true;
					} else if(mS == MenuState.optionsMenu) {
						clickBackTv = true;
					}
					break;
				// Sound icons are handled right here rather than through a flag. SoundOn plays the
				// selection clip before calling sm, while SoundOff plays nothing.
				case "SoundOn":
					if(mS == MenuState.optionsMenu) {
						this.audio.clip = selected;
						this.audio.Play();
						isSoundOn = true;
						soundOn.renderer.enabled = true;
						soundOff.renderer.enabled = false;
						sm.ligaSom();
					}
					break;
				case "SoundOff":
					if(mS == MenuState.optionsMenu) {
						isSoundOn = false;
						soundOn.renderer.enabled = false;
						soundOff.renderer.enabled = true;
						sm.desligaSom();
					}
					break;
				case "TvScreen":
					if(mS == MenuState.mainMenu) {
						clickTv = true;
					}
					break;
				}

			}
		}


		// The branches form an else-if chain, so at most one of left, right, back, confirm or
		// options runs per frame, in that order of priority.
		if(Input.GetKeyUp(KeyCode.LeftArrow)) {
			switch(mS) {
			case MenuState.mainMenu:
				arrow.transform.position = boyPos.position;
				characterMale = true;
				PlayerPrefs.SetInt("PlayerSex",0);
				this.audio.clip = selected;
				this.audio.Play();
				break;
			case MenuState.characterMenu:
				switch(chapterSelect) {
				// Chapter 1 is the leftmost, so the left key does nothing there.
				case 1:
					break;
				case 2:
					this.audio.clip = selected;
					this.audio.Play();
					// Both paths show the samurai panel and set goLevel to 1. They differ only in
					// which space panel, normal or blocked, gets switched off.
					if(isChapterSpaceUnlock) {
						samuraiInfos.SetActive(true);
						spaceManInfos.SetActive(false);
						goLevel = 1;
					} else {
						samuraiInfos.SetActive(true);
						spaceManInfosBlocked.SetActive(false);
						goLevel = 1;
					}
					if(characterMale) {
						spaceManAnimator.SetBool("isSelected",false);
						samuraiAnimator.SetBool("isSelected",true);
					} else {
						spaceWomanAnimator.SetBool("isSelected",false);
						ninjaAnimator.SetBool("isSelected",true);
					}
					chapterSelect = 1;
					break;
				case 3:
					this.audio.clip = selected;
					this.audio.Play();
					// Moving from pirate to space hides the pirate panel and shows the space panel
					// that matches the space lock. goLevel becomes 2 only when space is unlocked.
					if(isChapterSpaceUnlock && isChapterPirateUnlock) {
						spaceManInfos.SetActive(true);
						pirateInfos.SetActive(false);
						goLevel = 2;
					} else if(!isChapterSpaceUnlock && !isChapterPirateUnlock) {
						spaceManInfosBlocked.SetActive(true);
						pirateInfosBlocked.SetActive(false);
						goLevel = 0;
					} else if(isChapterSpaceUnlock && !isChapterPirateUnlock) {
						spaceManInfos.SetActive(true);
						pirateInfosBlocked.SetActive(false);
						goLevel = 2;
					}
					// characterMale picks which lineup's animators move, because only one lineup
					// is active in the chapter menu.
					if(characterMale) {
						pirateMaleAnimator.SetBool("isSelected",false);
						spaceManAnimator.SetBool("isSelected",true);
					} else {
						pirateFemaleAnimator.SetBool("isSelected",false);
						spaceWomanAnimator.SetBool("isSelected",true);
					}
					chapterSelect = 2;
					break;
				}
				break;
			// On the options screen, the left key acts like clicking SoundOn and the right key
			// like clicking SoundOff.
			case MenuState.optionsMenu:
				this.audio.clip = selected;
				this.audio.Play();
				isSoundOn = true;
				soundOn.renderer.enabled = true;
				soundOff.renderer.enabled = false;
				sm.ligaSom();
				break;
			}
		} else if(Input.GetKeyUp(KeyCode.RightArrow)) {
			switch(mS) {
			case MenuState.mainMenu:
				arrow.transform.position = girlPos.position;
				characterMale = false;
				PlayerPrefs.SetInt("PlayerSex",1);
				this.audio.clip = selected;
				this.audio.Play();
				break;
			case MenuState.characterMenu:
				switch(chapterSelect) {
				// Moving from samurai to space mirrors the space hover: unlocked gives goLevel 2,
				// locked gives goLevel 0 and the blocked panel.
				case 1:
					this.audio.clip = selected;
					this.audio.Play();
					if(isChapterSpaceUnlock) {
						samuraiInfos.SetActive(false);
						spaceManInfos.SetActive(true);
						goLevel = 2;
					} else {
						samuraiInfos.SetActive(false);
						spaceManInfosBlocked.SetActive(true);
						goLevel = 0;
					}
					if(characterMale) {
						spaceManAnimator.SetBool("isSelected",true);
						samuraiAnimator.SetBool("isSelected",false);
					} else {
						spaceWomanAnimator.SetBool("isSelected",true);
						ninjaAnimator.SetBool("isSelected",false);
					}
					chapterSelect = 2;
					break;
				case 2:
						this.audio.clip = selected;
						this.audio.Play();
						// With space unlocked but pirate locked, the blocked pirate panel appears
						// and goLevel drops to 0, so confirm will not load a scene.
						if(isChapterSpaceUnlock && isChapterPirateUnlock) {
							spaceManInfos.SetActive(false);
							pirateInfos.SetActive(true);
							goLevel = 3;
						} else if(!isChapterSpaceUnlock && !isChapterPirateUnlock) {
							spaceManInfosBlocked.SetActive(false);
							pirateInfosBlocked.SetActive(true);
							goLevel = 0;
						} else if(isChapterSpaceUnlock && !isChapterPirateUnlock) {
							spaceManInfos.SetActive(false);
							pirateInfosBlocked.SetActive(true);
							goLevel = 0;
						}
						if(characterMale) {
							spaceManAnimator.SetBool("isSelected",false);
							pirateMaleAnimator.SetBool("isSelected",true);
						} else {
							spaceWomanAnimator.SetBool("isSelected",false);
							pirateFemaleAnimator.SetBool("isSelected",true);
						}
						chapterSelect = 3;
					break;
				// Chapter 3 is the rightmost, so the right key does nothing there.
				case 3:
					break;
				}
				break;
			case MenuState.optionsMenu:
				isSoundOn = false;
				soundOn.renderer.enabled = false;
				soundOff.renderer.enabled = true;
				sm.desligaSom();
				break;
			}
		} else if(Input.GetKeyUp(KeyCode.Escape) || clickBackTv || clickBackCharacter) {
			clickBackTv = false;			
			clickBackCharacter = false;
			switch(mS) {
			case MenuState.mainMenu:
				break;
			case MenuState.characterMenu:
				// Switching to nothingState first blocks all input during the two-second camera
				// move. goMainMenu, named in the RotateTo completion, restores mainMenu when the
				// move finishes.
				mS = MenuState.nothingState;
				samuraiAnimator.SetBool("isSelected",false);
				ninjaAnimator.SetBool("isSelected",false);
				spaceManAnimator.SetBool("isSelected",false);
				spaceWomanAnimator.SetBool("isSelected",false);
				pirateMaleAnimator.SetBool("isSelected",false);
				pirateFemaleAnimator.SetBool("isSelected",false);
				instrSelecioneAventura.SetActive(false);
				iTween.MoveTo(mainCam.gameObject,iTween.Hash("position",new Vector3(0,.961f,3.646f),"time",2.0f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(mainCam.gameObject,iTween.Hash("rotation",new Vector3(4.0f,180.0f,0.0f),"time",2.0f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","goMainMenu"));
				break;
			case MenuState.optionsMenu:
				// Closing options restores the TV material, hides both sound icons and returns the
				// instruction objects to their main-menu set.
				tvScreen.renderer.material = mainScreen;
				soundOn.SetActive(false);
				soundOff.SetActive(false);
				mS = MenuState.mainMenu;
				instrOptions.SetActive(false);
				instrMainMenu.SetActive(true);
				backButton.SetActive(false);
				instrSomOnOff.SetActive(false);
				instrSelecionePersonagem.SetActive(true);
				break;
			}
		} else if(Input.GetKeyUp(KeyCode.Return ) || Input.GetKeyUp(KeyCode.P) 
		          || clickPlayerFemale || clickPlayerMale || clickSamuraiMale 
		          || clickNinjaFemale || clickSpaceMale || clickSpaceFemale
		          || clickPirateMale || clickPirateFemale || clickBackTv) {
			clickPlayerMale = false;
			clickPlayerFemale = false;
			clickSamuraiMale = false;
			clickNinjaFemale = false;
			clickSpaceMale = false;
			clickSpaceFemale = false;
			clickPirateMale = false;
			clickPirateFemale = false;
			clickBackTv = false;
			switch(mS) {
			case MenuState.mainMenu:
				// Leaving the main menu enters nothingState until goCharacterMenu runs after the
				// camera tween. The chosen figure's animator flag is set now and cleared by its
				// coroutine 0.34 seconds later.
				mS = MenuState.nothingState;
				if(characterMale) {
					boyAnimator.SetBool("isSexSelected",true);
					girlAnimator.SetBool("isSexSelected",false);
					this.audio.clip = boySelected;
					this.audio.Play();
					StartCoroutine(disableAnimBoy());
				} else {
					boyAnimator.SetBool("isSexSelected",false);
					girlAnimator.SetBool("isSexSelected",true);
					this.audio.clip = girlSelected;
					this.audio.Play();
					StartCoroutine(disableAnimGirl());
				}

				// Every case spawns the swap effect at the male lineup's positions. Male picks
				// show the male lineup and select the samurai animator. Female picks hide the male
				// lineup, show the female one and select the ninja animator.
				if(characterMale && samurai.activeSelf) {
					Instantiate (partyChangeChars, samurai.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, spaceMan.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, pirate.transform.position, partyChangeChars.transform.rotation);
					samurai.SetActive(true);
					samuraiAnimator.SetBool("isSelected",true);
					spaceMan.SetActive(true);
					pirate.SetActive(true);
				} else if(characterMale && !samurai.activeSelf) {
					Instantiate (partyChangeChars, samurai.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, spaceMan.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, pirate.transform.position, partyChangeChars.transform.rotation);
					samurai.SetActive(true);
					samuraiAnimator.SetBool("isSelected",true);
					spaceMan.SetActive(true);
					pirate.SetActive(true);
					ninja.SetActive(false);
					spaceWoman.SetActive(false);
					pirateFemale.SetActive(false);
				} else if(!characterMale && !samurai.activeSelf) {
					Instantiate (partyChangeChars, samurai.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, spaceMan.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, pirate.transform.position, partyChangeChars.transform.rotation);
					samurai.SetActive(false);
					spaceMan.SetActive(false);
					pirate.SetActive(false);
					ninja.SetActive(true);
					ninjaAnimator.SetBool("isSelected",true);
					spaceWoman.SetActive(true);
					pirateFemale.SetActive(true);
				} else if(!characterMale && samurai.activeSelf) {
					Instantiate (partyChangeChars, samurai.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, spaceMan.transform.position, partyChangeChars.transform.rotation);
					Instantiate (partyChangeChars, pirate.transform.position, partyChangeChars.transform.rotation);
					samurai.SetActive(false);
					spaceMan.SetActive(false);
					pirate.SetActive(false);
					ninja.SetActive(true);
					ninjaAnimator.SetBool("isSelected",true);
					spaceWoman.SetActive(true);
					pirateFemale.SetActive(true);
				}
				instrSelecionePersonagem.SetActive(false);
				// The MoveTo and RotateTo both last 2 seconds. The RotateTo completion calls
				// goCharacterMenu by name on this object.
				iTween.MoveTo(mainCam.gameObject,iTween.Hash("position",new Vector3(0.097f,.961f,1.391f),"time",2.0f,"easetype",iTween.EaseType.linear));
				iTween.RotateTo(mainCam.gameObject,iTween.Hash("rotation",new Vector3(26.604f,180.0f,0.0f),"time",2.0f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","goCharacterMenu"));
				break;
			case MenuState.characterMenu:
				// goLevel 0 means the highlighted chapter is locked, so confirm is ignored. Values
				// 1 to 3 load the matching loading scene.
				switch(goLevel) {
				case 0:
					break;
				case 1:
					Application.LoadLevel("LoadSamurai");
					break;
				case 2:
					Application.LoadLevel("LoadSpace");
					break;
				case 3:
					Application.LoadLevel("LoadPirate");
					break;
				}
				break;
			case MenuState.optionsMenu:
				tvScreen.renderer.material = mainScreen;
				soundOn.SetActive(false);
				soundOff.SetActive(false);
				mS = MenuState.mainMenu;
				instrOptions.SetActive(false);
				instrMainMenu.SetActive(true);
				instrSelecionePersonagem.SetActive(true);
				instrSomOnOff.SetActive(false);
				backButton.SetActive(false);
				break;
			}
		} else if(Input.GetKeyUp(KeyCode.Backspace) || clickTv) {
			clickTv = false;
			switch(mS) {
			case MenuState.mainMenu:
				tvScreen.renderer.material = optionScreen;
				soundOn.SetActive(true);
				soundOff.SetActive(true);
				// The icons are enabled for the switch, and then only the one matching isSoundOn
				// gets a visible renderer.
				if(isSoundOn) {
					soundOn.renderer.enabled = true;
					soundOff.renderer.enabled = false;
				} else {
					soundOff.renderer.enabled = true;
					soundOn.renderer.enabled = false;
				}
				instrMainMenu.SetActive(false);
				instrOptions.SetActive(true);
				instrSelecionePersonagem.SetActive(false);
				instrSomOnOff.SetActive(true);
				backButton.SetActive(true);
				mS = MenuState.optionsMenu;
				break;
			case MenuState.characterMenu:

				break;
			case MenuState.optionsMenu:
				break;
			}
		}
	}
	
	/// <summary>
	/// Called by name through iTween's oncomplete after the camera returns, so its name must keep
	/// matching the string passed there. It hides every chapter panel and both lineups, spawning
	/// the swap effect at the male positions first.
	/// </summary>
	public void goMainMenu() {
		mS = MenuState.mainMenu;
		instrChapter.SetActive(false);
		instrMainMenu.SetActive(true);
		backButton.SetActive(false);
		instrSelecionePersonagem.SetActive(true);
		samuraiInfos.SetActive(false);
		pirateInfos.SetActive(false);
		pirateInfosBlocked.SetActive(false);
		spaceManInfos.SetActive(false);
		spaceManInfosBlocked.SetActive(false);
		
		Instantiate (partyChangeChars, samurai.transform.position, partyChangeChars.transform.rotation);
		Instantiate (partyChangeChars, spaceMan.transform.position, partyChangeChars.transform.rotation);
		Instantiate (partyChangeChars, pirate.transform.position, partyChangeChars.transform.rotation);
		samurai.SetActive(false);
		spaceMan.SetActive(false);
		pirate.SetActive(false);
		
		ninja.SetActive(false);
		spaceWoman.SetActive(false);
		pirateFemale.SetActive(false);
	}
	
	/// <summary>
	/// Called by name through iTween's oncomplete after the camera reaches the chapter view.
	/// chapterSelect is reset to 1 just before the switch, so only case 1 can run, showing the
	/// samurai panel and setting goLevel to 1.
	/// </summary>
	public void goCharacterMenu() {
		mS = MenuState.characterMenu;
		chapterSelect = 1;
		instrMainMenu.SetActive(false);
		instrChapter.SetActive(true);
		instrSelecioneAventura.SetActive(true);
		backButton.SetActive(true);
		
		switch(chapterSelect) {
		case 1:
			samuraiInfos.SetActive(true);
			goLevel = 1;
			break;
		case 2:
			
			break;
		case 3:
			
			break;
		}
	}
}
