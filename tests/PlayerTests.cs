/*
 * Checks the player's Movement script on a staged samurai level: character choice, keyboard and
 * touch movement, jumps, moving platforms, queued swings, shots and carried boxes.
 * OlderControllerTests checks the MovementV1 and Move controllers on scenes built inside each
 * test. Input comes from Host axes and keys or from the virtual stick and buttons, and time from
 * Host.Run and Host.Step. Results are read from positions, parents, animator flags and the
 * controllers' fields.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// Each test stages the level itself, so a test can write PlayerPrefs before SceneMaster reads
	/// them.
	/// </summary>
	public PlayerTests() { Scenes.Reset(); }

	[Fact]
	public void SceneMasterGivesTheGirlTheStagesHeroineHerModelWeaponsAndSounds()
	{
		PlayerPrefs.SetInt("PlayerSex", 1);
		Scenes.Stage("Level1_samurai");
		Movement m = Scenes.movement;
		Assert.Equal("Ninja", Scenes.player.transform.GetChild(0).name);
		Assert.Equal("Ninja", m.model.name);
		Assert.Equal(SceneMaster.Characters.Ninja_Female, m.sm.playerModel);
		Assert.Equal("SwordF", m.weaponMelee.name);
		Assert.True(m.weaponMelee.renderer.enabled);
		Assert.False(m.weaponRanged.renderer.enabled);
		// On the samurai stage, the AUDIO_espadaJAPAO and AUDIO_armaJAPAO clips become the FINAL
		// ones.
		Assert.Same(m.AUDIO_espadaJAPAO, m.AUDIO_espadaFINAL);
		Assert.Same(m.AUDIO_armaJAPAO, m.AUDIO_armaFINAL);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KeysRunThePlayerRelativeToTheCameraAndSpaceJumps()
	{
		Scenes.Stage("Level1_samurai");
		Transform p = Scenes.player.transform;
		// The camera is unrotated, so Horizontal 1 runs along +x. At moveSpeed 2 for 0.5 s that
		// gives about 1 unit (0.9 to 1.1).
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Host.SetAxis("Horizontal", 0);
		Assert.InRange(p.position.x, 0.9f, 1.1f);
		Assert.True(Scenes.Anim.GetBool("Run"));

		// Holding Space for 0.2 s lifts the player to 0.4 to 0.6, and 0.5 s later it is back on
		// the ground at y 0.
		Host.KeyDown(KeyCode.Space);
		Host.Run(0.2f);
		Host.KeyUp(KeyCode.Space);
		Assert.True(Scenes.movement.jumping);
		Assert.InRange(p.position.y, 0.4f, 0.6f);
		Host.Run(0.5f);
		Assert.Equal(0, p.position.y, 3);
		Assert.True(Scenes.Anim.GetBool("Grounded"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TouchStickMovesAndAMovingPlatformCarriesThePlayer()
	{
		Scenes.Stage("Level1_samurai");
		Transform p = Scenes.player.transform;
		// useTouch switches input to the virtual stick. AxisY 1 for 1 s at speed 2 gives z of
		// about 2.
		Scenes.movement.useTouch = true;
		Scenes.stick.AxisY = 1;
		Host.Run(1);
		Scenes.stick.AxisY = 0;
		Assert.InRange(p.position.z, 1.9f, 2.1f);

		// The platform's top is at 0.5 (centre 0.4 plus half of 0.2), where the player is put. The
		// MovingPlat tag makes it the player's parent, so moving it 0.5 on x carries the player
		// from x 0 to 0.5.
		GameObject plat = Scenes.Box("Plat", new Vector3(0, 0.4f, 2), new Vector3(2, 0.2f, 2), false);
		plat.tag = "MovingPlat";
		p.position = new Vector3(0, 0.5f, 2);
		Host.Step();
		Assert.Same(plat.transform, p.parent);
		plat.transform.position += new Vector3(0.5f, 0, 0);
		Host.Step();
		Assert.Equal(0.5f, p.position.x, 3);
	}

	[Fact]
	public void AttackQueuesTwoSwingsAndRangedShoots()
	{
		Scenes.Stage("Level1_samurai");
		Animator anim = Scenes.Anim;
		Host.Press(KeyCode.Z);
		Assert.True(anim.GetBool("Ataq"));
		Assert.True(GameObject.Find("Trail").renderer.enabled);
		Assert.Same(Scenes.movement.AUDIO_espadaFINAL, Scenes.player.audio.clip);

		// With the animator reporting the ataq1tag state, presses are expected to queue. Only one
		// entry is expected, so the press made while useTouch is off must not count.
		anim.SetStateTag(1, "ataq1tag");
		Scenes.Press("Attack");
		Scenes.movement.useTouch = true;
		Scenes.Press("Attack");
		Assert.Single(Scenes.movement.listaAtaqs);
		// Once Melee1Time reaches 0.8, the queued press turns into the second swing and leaves the
		// queue.
		anim.SetFloat("Melee1Time", 0.8f);
		Host.Step();
		Assert.False(anim.GetBool("Ataq"));
		Assert.True(anim.GetBool("Ataq2"));
		Assert.Empty(Scenes.movement.listaAtaqs);

		Scenes.movement.useTouch = false;
		// From the emptyMelee state, X fires a shot forward along +z and swaps the shown weapon
		// from sword to gun.
		anim.SetStateTag(1, "emptyMelee");
		Host.Press(KeyCode.X);
		Host.Run(0.1f);
		GameObject shot = GameObject.FindGameObjectWithTag("RangedWeapon");
		Assert.NotNull(shot);
		Assert.True(shot.rigidbody.velocity.z > 0);
		Assert.True(Scenes.movement.weaponRanged.renderer.enabled);
		Assert.False(Scenes.movement.weaponMelee.renderer.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BoxIsCarriedDroppedAndDroppedWhenItHitsSomething()
	{
		Scenes.Stage("Level1_samurai");
		// A 0.5 box resting on the ground (centre 0.25) just in front of the player, on the layer
		// the grab looks for, with a hitbox child.
		GameObject box = Scenes.Box("Box", new Vector3(0, 0.25f, 0.5f), new Vector3(0.5f, 0.5f, 0.5f), false);
		box.layer = LayerMask.NameToLayer("GrabableStuff");
		box.AddComponent<Rigidbody>();
		box.AddComponent<GrabableRigidbody>();
		Scenes.Box("Hitbox", box.transform.position, new Vector3(0.5f, 0.5f, 0.5f), false).transform.parent = box.transform;
		Host.Run(0.2f);

		// C picks the box up and makes the player its parent. Within 0.5 s it rises above 0.8
		// toward BoxGrabPos, and a second C drops it back to 0.25.
		Host.Press(KeyCode.C);
		Assert.Same(Scenes.player.transform, box.transform.parent);
		Host.Run(0.5f);
		Assert.True(box.transform.position.y > 0.8f);
		Host.Press(KeyCode.C);
		Assert.Null(box.transform.parent);
		Host.Run(1);
		Assert.Equal(0.25f, box.transform.position.y, 2);

		Host.Press(KeyCode.C);
		Assert.True(Scenes.movement.hasGrabed);
		// Walking into a wall at z 2 for 1 s must not loosen the grip. A rigidbody appearing at
		// the box's position must make the player let go, leaving the box free and non-kinematic.
		Scenes.Box("Wall", new Vector3(0, 1, 2), new Vector3(4, 2, 0.2f), false);
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Host.SetAxis("Vertical", 0);
		Assert.True(Scenes.movement.hasGrabed);
		Scenes.Box("Barrel", box.transform.position, new Vector3(0.5f, 0.5f, 0.5f), false).AddComponent<Rigidbody>().useGravity = false;
		Host.Step();
		Assert.False(Scenes.movement.hasGrabed);
		Assert.Null(box.transform.parent);
		Assert.False(box.rigidbody.isKinematic);
	}
}

public class OlderControllerTests
{
	[Fact]
	public void MovementV1RunsJumpsAlongItsCurveSwingsGrabsAndReloads()
	{
		// This class has no constructor, so each test resets the host itself.
		Scenes.Reset();
		int loads = 0;
		// The count is expected to be 2 at the end: the first load plus the reload triggered by U.
		Host.LevelLoaded += name => loads++;
		MovementV1 v1 = null;
		Host.RegisterScene("Level1_old", () => {
			Scenes.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false).tag = "Ground";
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			GameObject player = Scenes.Box("Player", new Vector3(0, 0.5f, 0), Vector3.one, false);
			player.AddComponent<Rigidbody>();
			GameObject model = new GameObject("Model"), other = new GameObject("Other");
			model.transform.parent = player.transform;
			other.transform.parent = player.transform;
			Animation animation = model.AddComponent<Animation>();
			foreach (string clip in new[] { "attack_melee", "attack_melee_run", "run", "push", "jump", "idle" })
				animation.AddClip(new AnimationClip(clip, 0.5f), clip);
			SceneMaster sm = new GameObject("SceneMaster").AddComponent<SceneMaster>();
			sm.tag = "SceneMaster";
			sm.maleModel = model;
			sm.femaleModel = other;
			sm.maleMeleeWeapon = Host.Blank("Sword");
			sm.maleRangedWeapon = Host.Blank("Gun");
			v1 = player.AddComponent<MovementV1>();
			v1.atackKey = KeyCode.Z;
			v1.grabItemKey = KeyCode.C;
			v1.movementSpeed = 2;
			v1.jumpHeight = 1;
			// The curve rises from 0 to 1 over 0.3 s with jumpHeight 1, so the box centred at 0.5
			// is expected at 1.3 to 1.55 after 0.3 s.
			v1.jumpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 1));
			// Just over half the box's height of 1, so the ray from its centre reaches the ground.
			v1.groundRayDistance = 0.6f;
		});
		Application.LoadLevel("Level1_old");
		Host.Run(0.5f);
		Transform p = v1.transform;
		Assert.True(v1.grounded);

		Host.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Host.SetAxis("Vertical", 0);
		Host.Run(0.1f);
		// Vertical 1 for 0.5 s at movementSpeed 2 gives about 1 unit along z.
		Assert.InRange(p.position.z, 0.9f, 1.2f);
		Assert.True(v1.model.animation.IsPlaying("idle"));

		Host.Press(KeyCode.Space);
		Host.Run(0.3f);
		Assert.InRange(p.position.y, 1.3f, 1.55f);
		Host.Run(1);
		Assert.Equal(0.5f, p.position.y, 2);

		Host.Press(KeyCode.Z);
		Assert.True(v1.atacking);
		Assert.True(v1.model.animation.IsPlaying("attack_melee"));
		Host.Run(0.6f);
		Assert.False(v1.atacking);

		// Placed 0.6 ahead and slightly lower, on the Grabbable layer, so C takes it and makes the
		// player its parent.
		GameObject crate = Scenes.Box("Crate", p.position + new Vector3(0, -0.25f, 0.6f), new Vector3(0.4f, 0.4f, 0.4f), false);
		crate.layer = LayerMask.NameToLayer("Grabbable");
		crate.AddComponent<Rigidbody>();
		Host.Press(KeyCode.C);
		Assert.Same(p, crate.transform.parent);
		Host.Run(0.3f);
		Host.Press(KeyCode.C);
		Assert.Null(crate.transform.parent);

		Host.Press(KeyCode.U);
		Assert.Equal(2, loads);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TouchStickMovesTheCharacterControllerRelativeToTheCamera()
	{
		Scenes.Reset();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		VCAnalogJoystickBase stick = new GameObject("stick").AddComponent<VCAnalogJoystickBase>();
		stick.vcName = "stick";
		GameObject mover = new GameObject("Mover");
		mover.AddComponent<CharacterController>();
		mover.AddComponent<Move>();
		stick.AxisX = 1;
		Host.Run(1);
		Assert.InRange(mover.transform.position.x, 0.95f, 1.05f);
		// Turning the camera 90 degrees about y makes its forward +x, so AxisY 1 for 1 s moves x
		// from about 1 to about 2.
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		stick.AxisX = 0;
		stick.AxisY = 1;
		Host.Run(1);
		Assert.InRange(mover.transform.position.x, 1.95f, 2.05f);
	}
}
