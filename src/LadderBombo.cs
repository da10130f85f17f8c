/*
 * Runs the ladder sequence for the object tagged "Player". While hasPlayer is set, a press of
 * actionKey (or of the "Interact" touch button when isTouch) walks the player to the first up
 * point. Each iTween tween names the next step as its oncomplete callback on this object, so GoUp
 * runs, then Saida, then Religar. GoUp also throws a bomb along bombPoints on its own timer, which
 * ends in ExplodirBomba. PlayerEntered and PlayerExited, sent upward by LadderTrigger, set
 * hasPlayer. The animator bools LadderRun, LadderClimb and LadderJump mark each phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LadderBombo : MonoBehaviour
{
	//PLayer
    public GameObject player;
    //Pontos para o sobe player
    public Transform[] upPoints;
    //Pontos para o sair player
    public Transform[] exitPoints;
    //Point to look at
    public Transform lookAtPoint;
    //Input de Use
    public KeyCode actionKey;
    /// <summary>
    /// Cleared when the climb starts and set again by SetReuse 2.5 s later, so presses in that
    /// window are ignored.
    /// </summary>
    public bool canUse = true;

    //Tempo e Ease de interpolação
    public float upTime;
    public iTween.EaseType upEaseType;
    public float exitTime;
    public iTween.EaseType exitEaseType;

    /// <summary>
    /// True reads the "Interact" virtual button; false reads actionKey.
    /// </summary>
    public bool isTouch = true;
    //Objeto do Player real
    private GameObject playerModel;
    //Esta com Player?
    public bool hasPlayer;

    //TextHelp
    public GameObject helpUse;
    public float helpTextAlphaTime;

    //Sons
    public AudioClip climbingSound, exitSound;

    //Animador do Player
    public Animator playerAnimator;

    //Lancar bomba
    public Transform[] bombPoints;
    /// <summary>
    /// bomb is the prefab; bombReal is the copy spawned in GoUp and destroyed in ExplodirBomba.
    /// </summary>
    public GameObject bombReal, bomb;
    public ParticlesE bombParticle;
    public float bombTime;

    #region Input
    VCButtonBase useButton;
    #endregion

    void Start()
    {
        // The first child is taken as the model here; the loop below replaces it with the last
        // child that carries an Animator.
        if(GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
            playerModel = player.transform.GetChild(0).gameObject;
        }

        if(!playerModel)
        {
            Debug.LogError("Nao encontrado modelo do player");
        }

        if(player)
        {
            foreach (Transform child in player.transform)
            {
                if(child.GetComponent<Animator>())
                {
                    playerModel = child.gameObject;
                    playerAnimator = playerModel.GetComponent<Animator>();
                }
            }
        }
    }
    
    void Update()
    {
        // Searches by tag each frame until a player exists, so a player tagged after Start is
        // still found.
        if(!player && GameObject.FindGameObjectWithTag("Player"))
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if(!playerModel && player)
        {
            foreach (Transform child in player.transform)
            {
                if(child.GetComponent<Animator>())
                {
                    playerModel = child.gameObject;
                    playerAnimator = playerModel.GetComponent<Animator>();

                    Debug.Log("ACHEI: " + child.gameObject.name);
                }
            }
        }

        if(!playerAnimator)
        {
            return;
        }

        // Forces animator layer 2 to full weight every frame.
        playerAnimator.SetLayerWeight(2, 1);

        if(hasPlayer)
        {
            if(!isTouch)
            {
                if(Input.GetKeyDown(actionKey) && canUse)
                {
                    // Moves only x and z, so the player keeps its height, and turns along the path
                    // over 0.2 s; on arrival iTween calls GoUp here.
                    iTween.MoveTo(player, iTween.Hash("x",upPoints[0].position.x, "z", upPoints[0].position.z, "time", 0.2f,"easetype",iTween.EaseType.linear, "oncompletetarget",gameObject,"oncomplete","GoUp", "orienttopath", true));
                    playerAnimator.SetBool("LadderRun", true);
                }
            }
            else
            {
                useButton = VCButtonBase.GetInstance("Interact");
                if(useButton.PressBeganThisFrame && canUse)
                {
                    iTween.MoveTo(player, iTween.Hash("x",upPoints[0].position.x, "z", upPoints[0].position.z, "time", 0.2f,"easetype",iTween.EaseType.linear, "oncompletetarget",gameObject,"oncomplete","GoUp", "orienttopath", true));
                    playerAnimator.SetBool("LadderRun", true);
                }
            }
        }
    }

    /// <summary>
    /// Disables player control and hides weapons. It then snaps the player to the first up point,
    /// facing lookAtPoint, so the climb path starts exactly there.
    /// </summary>
    void GoUp()
    {
        //Play Sound
        if(climbingSound)
        {
            // Plays through this object's AudioSource, so the ladder needs one when a clip is set.
            audio.clip = climbingSound;
            audio.Play();
        }

        playerAnimator.SetBool("LadderRun", false);
        playerAnimator.SetBool("LadderClimb", true);

        canUse = false;
        StartCoroutine(SetReuse());
        player.SendMessage("SetPlayerActive", false);
        player.GetComponent<Movement>().SetWeaponRender(false, false);
        player.transform.position = upPoints[0].transform.position;
        player.transform.rotation = lookAtPoint.transform.rotation;
        // Climbs through every upPoints entry over upTime, then calls Saida.
        iTween.MoveTo(player, iTween.Hash("path",upPoints,"time",upTime,"easetype",upEaseType,"oncompletetarget",gameObject,"oncomplete","Saida"));

        //throwBomb
        bombReal = Instantiate(bomb, bombPoints[0].position, Quaternion.identity) as GameObject;

        iTween.MoveTo(bombReal, iTween.Hash("path",bombPoints,"time",bombTime,"easetype","linear","oncompletetarget",gameObject,"oncomplete","ExplodirBomba"));
    }

    void ExplodirBomba()
    {
        Destroy(bombReal);
        // Uses bombPoints[1] as the blast spot, so bombPoints needs at least two entries.
        ParticleHelper.SpawParticle(bombParticle, bombPoints[1].position, bombPoints[1].rotation);
    }

    /// <summary>
    /// Plays the exit sound and switches to the jump animation, then moves along exitPoints and
    /// calls Religar.
    /// </summary>
    void Saida()
    {
        //Play Sound
        if(exitSound)
        {
            audio.clip = exitSound;
            audio.Play();
        }

        playerAnimator.SetBool("LadderRun", false);
        playerAnimator.SetBool("LadderClimb", false);
        playerAnimator.SetBool("LadderJump", true);

        iTween.MoveTo(player, iTween.Hash("path",exitPoints,"time",exitTime,"easetype",exitEaseType,"oncompletetarget",gameObject,"oncomplete","Religar"));
    }

    void JustMove()
    {
    }

    /// <summary>
    /// Last step of the chain: gives control back, shows weapons again and clears all three ladder
    /// bools.
    /// </summary>
    void Religar()
    {
        player.GetComponent<Movement>().SetPlayerActive(true);
        player.GetComponent<Movement>().SetWeaponRender(true, false);

        playerAnimator.SetBool("LadderRun", false);
        playerAnimator.SetBool("LadderClimb", false);
        playerAnimator.SetBool("LadderJump", false);
    }

    /// <summary>
    /// Timed from GoUp, not from Religar, so the 2.5 s runs alongside the climb and exit tweens.
    /// </summary>
    IEnumerator SetReuse()
    {
        yield return new WaitForSeconds(2.5f);
        canUse = true;
    }

    /// <summary>
    /// Previews the climb path in magenta and the exit path in red in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        if (upPoints.Length > 0)
        { 
            iTween.DrawPath(upPoints, Color.magenta);
        }

        if (exitPoints.Length > 0)
        { 
            iTween.DrawPath(exitPoints, Color.red);
        }    
    }

    public void PlayerExited()
    {
        hasPlayer = false;
        // Checks the current alpha, so a fade still under way (alpha between 0 and 1) starts a new
        // fade.
        if(helpUse.renderer.material.color.a != 0)
        {
            iTween.FadeTo(helpUse,iTween.Hash("alpha",0,"time",helpTextAlphaTime));
        }
    }

    public void PlayerEntered()
    {
        hasPlayer = true;
        // Fades the help prompt to full alpha over helpTextAlphaTime unless it is already at 1.
        if(helpUse.renderer.material.color.a != 1)
        {
            iTween.FadeTo(helpUse,iTween.Hash("alpha",1,"time",helpTextAlphaTime));
        }
    }

}
