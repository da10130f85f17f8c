/*
 * Checks individual world behaviours placed by hand into a Level1_samurai stage. These are the
 * boss entrance, a space ship and its cannon, falling cannon balls, sinking caravels, small
 * enemies, ladders, turning wheels, crates, a shield, a teleport, the crosshair and a few small
 * helpers. Scenes.Box makes solid or trigger boxes, Host.Prefab turns an object into a template,
 * and Host.Fill returns a component whose object fields the test then uses directly. The player is
 * then moved onto triggers, and time is advanced with Host.Run or Host.Step. Point, Particles,
 * Ladder and Wheel build the rigs several tests share.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	public WorldTests()
	{
		Scenes.Reset();
		Scenes.Stage("Level1_samurai");
	}

	/// <summary>
	/// Shorthand for the current player's transform.
	/// </summary>
	static Transform P { get { return Scenes.player.transform; } }

	static Transform Point(string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.position = position;
		return t;
	}

	/// <summary>
	/// A ParticleHelper with one Splash template; tests look for Splash(Clone) where particles are
	/// expected to spawn.
	/// </summary>
	static ParticleHelper Particles()
	{
		ParticleHelper helper = new GameObject("ParticleHelper").AddComponent<ParticleHelper>();
		helper.particles = new[] { Host.Prefab(Host.Blank("Splash")) };
		return helper;
	}

	[Fact]
	public void BossEntranceFliesTheCameraShowsEnemiesAndBossOpensDoorsAndSwitchesMusic()
	{
		GameObject cam = new GameObject("BossCamera");
		cam.AddComponent<Camera>();
		CameraBossOn show = Host.Fill(cam.AddComponent<CameraBossOn>());
		show.player = Scenes.player;
		show.pos3.position = new Vector3(0, 5, 10);
		show.samuraiEnemyRange1.SetActive(false);
		show.samuraiBoss.SetActive(false);
		foreach (GameObject door in new[] { show.door1, show.door2 }) {
			door.AddComponent<AudioSource>();
			JapaneseDoor jd = Host.Fill(door.AddComponent<JapaneseDoor>());
			jd.time = 0.5f;
			jd.openPoint.transform.position = new Vector3(0, 4, 12);
		}
		// The boss camera starts inactive so the test can see SpawnBoss switch it on.
		cam.SetActive(false);
		SpawnBoss spawn = Scenes.Box("SpawnBoss", new Vector3(0, 0.5f, 3), Vector3.one, true).AddComponent<SpawnBoss>();
		spawn.cameraBoss = cam.GetComponent<Camera>();
		spawn.scene = 1;
		Host.Step();

		// Within 1 s of entering the SpawnBoss trigger, the camera is on, control is taken and the
		// trigger object is destroyed.
		P.position = new Vector3(0, 0, 3);
		Host.Run(1);
		Assert.True(cam.activeSelf);
		Assert.False(Scenes.movement.isControllable);
		Assert.True(spawn == null);
		// By 6 s the camera is at pos3 and the enemy and boss are active. door1's model has moved
		// to its openPoint, and the soundtrack plays the boss clip.
		Host.Run(5);
		Assert.Equal(new Vector3(0, 5, 10), cam.transform.position);
		Assert.True(show.samuraiEnemyRange1.activeSelf);
		Assert.True(show.samuraiBoss.activeSelf);
		Assert.Equal(new Vector3(0, 4, 12), show.door1.GetComponent<JapaneseDoor>().model.transform.position);
		WaitToStartSound music = GameObject.Find("Soundtrack").GetComponent<WaitToStartSound>();
		Assert.Same(music.sceneBoss, music.audio.clip);
		// By 9.5 s the camera is off and the player has control again.
		Host.Run(3.5f);
		Assert.False(cam.activeSelf);
		Assert.True(Scenes.movement.isControllable);
	}

	[Fact]
	public void SpaceShipShootsAndTheCannonFiresOnceASecondUntilTheShipDropsItsItem()
	{
		GameObject ship = Scenes.Box("Ship", new Vector3(0, 5, 10), new Vector3(2, 2, 2), true);
		ship.AddComponent<AudioSource>();
		SpaceShipController sc = Host.Fill(ship.AddComponent<SpaceShipController>());
		// All five points are the ship's own transform, so the ship does not travel away during
		// the test.
		sc.point1 = sc.point2 = sc.point3 = sc.point4 = sc.point5 = ship.transform;
		sc.bossAlien.renderer.materials = new[] { new Material("a"), new Material("b") };
		sc.bossShip.renderer.materials = new[] { new Material("a"), new Material("b"), new Material("c") };
		// shipLife 8 allows two cannon hits of 4 each.
		sc.shipLife = 8;

		GameObject cannon = Scenes.Box("Cannon", new Vector3(0, 0.5f, 3), Vector3.one, true);
		cannon.tag = "SpaceCannon";
		ShootSpaceCanon shoot = Host.Fill(cannon.AddComponent<ShootSpaceCanon>());
		shoot.pivotCannon.transform.position = new Vector3(0, 2, 10);
		GameObject ball = Host.Prefab(Scenes.Box("CannonBall", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true));
		ball.tag = "SpaceCannonBall";
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Bullet>();
		shoot.bulletShoot = ball;
		Host.Run(1);
		// The ship fires within 1 s; its shots appear as untagged bullet(Clone) objects.
		Assert.NotEmpty(System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "bullet(Clone)"));

		P.position = new Vector3(0, 0, 3);
		Host.Run(1.1f);
		// After 1.1 s in the cannon's trigger the command plane is fully opaque.
		Assert.Equal(1, shoot.planeCommand.renderer.material.color.a, 2);
		Scenes.Press("Interact");
		// Two presses in quick succession bring the ship only from 8 to 4, so the second press
		// within the same second fires nothing.
		Scenes.Press("Interact");
		Host.Run(0.3f);
		Assert.Equal(4, sc.shipLife);
		Host.Run(0.7f);
		// One more shot after the second passes takes the ship from 4 to 0.
		Scenes.Press("Interact");
		P.position = Vector3.zero;
		Host.Run(0.3f);
		Assert.Equal(0, sc.shipLife);
		Host.Run(1);
		// A second later the ship is destroyed, dropItem(Clone) exists and canShootCannon is
		// false.
		Assert.True(ship == null);
		Assert.NotNull(GameObject.Find("dropItem(Clone)"));
		Assert.False(Scenes.life.canShootCannon);
	}

	[Fact]
	public void CannonBallsFallInWavesAndExplodeWhereTheyLand()
	{
		GameObject ball = Host.Prefab(new GameObject("Ball"));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.2f;
		ball.AddComponent<AudioSource>();
		Host.Fill(ball.AddComponent<Ball>());
		GameObject area = Scenes.Box("BallArea", new Vector3(20, 0, 20), new Vector3(4, 1, 4), true);
		area.AddComponent<CannonBall>().ball = ball;
		// After 2 s three balls exist. Each rests at y 0.2, its collider radius, within x 18 to 22
		// (the 4-wide area around x 20), is kinematic, and an explosion has spawned.
		Host.Run(2);
		GameObject[] balls = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Ball(Clone)");
		Assert.Equal(3, balls.Length);
		foreach (GameObject b in balls) {
			Assert.Equal(0.2f, b.transform.position.y, 2);
			Assert.InRange(b.transform.position.x, 18, 22);
			Assert.True(b.rigidbody.isKinematic);
		}
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Host.Run(1.5f);
		// The landed balls are removed within 1.5 s, and a new wave appears within 2 s more.
		Assert.True(balls[0] == null);
		Host.Run(2);
		Assert.NotNull(GameObject.Find("Ball(Clone)"));
	}

	[Fact]
	public void CaravelSinksAndIsReplacedAndThePlayersArrivalTurnsOnItsCannons()
	{
		Particles();
		BoatManager bm = new GameObject("BoatManager").AddComponent<BoatManager>();
		bm.places = new[] { Point("Place0", new Vector3(0, 0, 20)) };
		bm.caravel = Host.Prefab(new GameObject("Caravel"));
		// vida 2 on the template means two Dmg messages sink a caravel.
		bm.caravel.AddComponent<MorteCaravel>().vida = 2;
		// The ship is made from the template, as BoatManager's replacement will be, and faces 90
		// degrees about y.
		GameObject ship = (GameObject)Object.Instantiate(bm.caravel, bm.places[0].position, Quaternion.Euler(0, 90, 0));
		ship.GetComponent<MorteCaravel>().bm = bm;
		GameObject cube = new GameObject("ParticlesCube");
		cube.transform.parent = ship.transform;
		// The particles cube's AudioSource starts disabled, so the arrival trigger is seen
		// switching it on.
		cube.AddComponent<AudioSource>().enabled = false;
		cube.AddComponent<JustSpawnParticle>();
		Scenes.Box("Arrival", new Vector3(0, 0.5f, 3), Vector3.one, true).AddComponent<LigaTiroCanhao>().caravela1 = ship;
		Host.Step();

		P.position = new Vector3(0, 0, 3);
		Host.Step();
		Assert.True(cube.audio.enabled);
		// Within 5.1 s of arrival a splash has spawned and the cube's sound is playing.
		Host.Run(5.1f);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
		Assert.True(cube.audio.isPlaying);

		ship.SendMessage("Dmg");
		ship.SendMessage("Dmg");
		Host.Run(1);
		// A second after the second Dmg the ship is below y -5. It keeps its 90-degree heading and
		// is tilted to 335 about z.
		Assert.True(ship.transform.position.y < -5);
		Assert.Equal(90, ship.transform.eulerAngles.y, 1);
		Assert.Equal(335, ship.transform.eulerAngles.z, 0);
		Host.Run(2.1f);
		Assert.True(ship == null);
		// Instantiate appends (Clone) to the source's name, so the replacement is looked up under
		// both possible names.
		GameObject next = GameObject.Find("Caravel(Clone)(Clone)") ?? GameObject.Find("Caravel(Clone)");
		Assert.NotNull(next);
		// The replacement appears at Place0 and is wired to the same BoatManager.
		Assert.Equal(new Vector3(0, 0, 20), next.transform.position);
		Assert.Same(bm, next.GetComponent<MorteCaravel>().bm);
	}

	[Fact]
	public void SmallEnemiesTintChaseAndHop()
	{
		GameObject minion = Scenes.Box("Minion", new Vector3(3, 0.5f, 3), Vector3.one, false);
		EnemyMinion em = Host.Fill(minion.AddComponent<EnemyMinion>());
		GameObject chaser = new GameObject("Chaser");
		chaser.transform.position = new Vector3(0, 0, 6);
		chaser.AddComponent<CharacterController>().center = new Vector3(0, 0.5f, 0);
		Teste1 chase = Host.Fill(chaser.AddComponent<Teste1>());
		chase.player = Scenes.player;
		chase.son.AddComponent<Animation>().AddClip(new AnimationClip("run", 1), "run");
		chase.son.animation.AddClip(new AnimationClip("damage", 0.5f), "damage");
		chase.damage = new AnimationClip("damage", 0.5f);
		chase.run = true;
		GameObject hopper = Scenes.Box("Hopper", new Vector3(-3, 0.5f, 0), Vector3.one, false);
		hopper.AddComponent<Rigidbody>();
		hopper.AddComponent<FacePlayerAndJump>();
		// Within 0.3 s the hopper has jumped above y 1 and faces Vector3.right. The chaser has
		// moved toward lower z while playing run.
		Host.Run(0.3f);
		Assert.True(hopper.transform.position.y > 1);
		Assert.Equal(Vector3.right, hopper.transform.forward);
		Assert.True(chaser.transform.position.z < 5.8f);
		Assert.True(chase.son.animation.IsPlaying("run"));

		// A minion placed against the player tints its mesh red at once and back to white within
		// 0.2 s.
		minion.transform.position = P.position + new Vector3(0, 0.5f, 0.6f);
		Host.Step();
		Assert.Equal(Color.red, em.mesh.renderer.material.color);
		Host.Run(0.2f);
		Assert.Equal(Color.white, em.mesh.renderer.material.color);

		float z = P.position.z + 0.8f;
		// A chaser 0.8 in front of the player stops running and is pushed back to a higher z. The
		// next step plays damage, and running resumes within 0.6 s.
		chaser.transform.position = new Vector3(0, 0, z);
		Host.Step();
		Assert.False(chase.run);
		Assert.True(chaser.transform.position.z > z);
		Host.Step();
		Assert.True(chase.son.animation.IsPlaying("damage"));
		Host.Run(0.6f);
		Assert.True(chase.run);
	}

	// A ladder with its trigger below it, the way LadderTrigger sends its messages up to it.
	static T Ladder<T>() where T : MonoBehaviour
	{
		// The ladder object is named after its component type. Its trigger at z 2 is where
		// WalkToLadder puts the player.
		GameObject ladder = new GameObject(typeof(T).Name);
		ladder.AddComponent<AudioSource>();
		Scenes.Box("LadderTrigger", new Vector3(0, 0.5f, 2), Vector3.one, true).AddComponent<LadderTrigger>().transform.parent = ladder.transform;
		return Host.Fill(ladder.AddComponent<T>());
	}

	/// <summary>
	/// Each read creates new objects. The climb goes from z 2.5 on the ground to y 3, and the exit
	/// steps off to z 3.5 at y 3.
	/// </summary>
	static Transform[] UpPoints { get { return new[] { Point("Up0", new Vector3(0, 0, 2.5f)), Point("Up1", new Vector3(0, 3, 2.5f)) }; } }
	static Transform[] ExitPoints { get { return new[] { Point("Exit0", new Vector3(0, 3, 3.5f)) }; } }

	static void WalkToLadder()
	{
		// One step with the player elsewhere, then one step with the player on the ladder's
		// trigger.
		Host.Step();
		P.position = new Vector3(0, 0, 2);
		Host.Step();
	}

	[Fact]
	public void LadderClimbsUpAndOffOnTheActionKey()
	{
		Ladder l = Ladder<Ladder>();
		// isTouch false makes the ladder wait for actionKey, here E.
		l.isTouch = false;
		l.actionKey = KeyCode.E;
		l.upPoints = UpPoints;
		l.exitPoints = ExitPoints;
		l.upTime = 1;
		l.exitTime = 0.5f;
		WalkToLadder();
		Assert.True(l.hasPlayer);
		Host.Press(KeyCode.E);
		// After E, control is taken and LadderClimb is set. With upTime 1 the player is between y
		// 2 and 3 at 1.1 s.
		Host.Run(0.3f);
		Assert.False(Scenes.movement.isControllable);
		Assert.True(l.playerAnimator.GetBool("LadderClimb"));
		Host.Run(0.8f);
		Assert.InRange(P.position.y, 2, 3);
		// By 1.75 s the player is off at z 3.5 with control, LadderJump cleared and the ladder
		// free.
		Host.Run(0.65f);
		Assert.Equal(3.5f, P.position.z, 2);
		Assert.True(Scenes.movement.isControllable);
		Assert.False(l.playerAnimator.GetBool("LadderJump"));
		Assert.False(l.hasPlayer);
	}

	[Fact]
	public void LadderBomboClimbsOnTheInteractButtonAndThrowsABombThatExplodes()
	{
		Particles();
		LadderBombo l = Ladder<LadderBombo>();
		l.upPoints = UpPoints;
		l.exitPoints = ExitPoints;
		l.bombPoints = new[] { Point("Bomb0", new Vector3(0, 3, 4)), Point("Bomb1", new Vector3(0, 0, 8)) };
		l.bombTime = 0.5f;
		l.upTime = 1;
		l.exitTime = 0.5f;
		// player and playerAnimator are cleared, and the player is untagged for one step. The
		// single logged error checked at the end is expected from that step; the tag is restored
		// before walking in.
		l.player = null;
		l.playerAnimator = null;
		Scenes.player.tag = "Untagged";
		Host.Step();
		Scenes.player.tag = "Player";
		WalkToLadder();
		Scenes.Press("Interact");
		// With bombTime 0.5 a bomb exists half a second after Interact. By 0.8 s it is destroyed
		// and its splash is at Bomb1, the last bomb point.
		Host.Run(0.5f);
		GameObject bomb = l.bombReal;
		Assert.NotNull(bomb);
		Host.Run(0.3f);
		Assert.True(bomb == null);
		Assert.Equal(new Vector3(0, 0, 8), GameObject.Find("Splash(Clone)").transform.position);
		// After 1 s more the climb has ended at the exit point with control back.
		Host.Run(1);
		Assert.Equal(3.5f, P.position.z, 2);
		Assert.True(Scenes.movement.isControllable);
		Assert.Equal(new[] { "Nao encontrado modelo do player" }, Host.Errors);
	}

	// A wheel at z 5 turning twice, with its four places, its area-1 trigger and the gate it raises 4 units.
	static TurnWheel Wheel(out TurnWheelActivatedBy gate)
	{
		GameObject wheel = new GameObject("Wheel");
		wheel.transform.position = new Vector3(0, 0, 5);
		wheel.AddComponent<AudioSource>();
		// Each Pos child sits at local (0, 0, -1) from the wheel at z 5, which is why the player
		// is later snapped to (0, 0, 4).
		for (int i = 1; i <= 4; i++) Scenes.Child("Pos" + i, wheel, new Vector3(0, 0, -1));
		GameObject area = Scenes.Box("Area1", new Vector3(0, 0.5f, 3), Vector3.one, true);
		area.transform.parent = wheel.transform;
		// The area-1 trigger at z 3 is parented to the wheel.
		area.AddComponent<TurnWheelTrigger>().area = 1;
		TurnWheel tw = wheel.AddComponent<TurnWheel>();
		tw.teclaDeAtivacao = KeyCode.E;
		tw.teclaDeInteracao = KeyCode.R;
		tw.nMaxTurns = 2;
		// At 360 degrees a second, each turn takes about one second.
		tw.rotationSpeed = 360;
		tw.helpEnter = Host.Blank("HelpEnter");
		tw.helpUse = Host.Blank("HelpUse");
		gate = Host.Fill(new GameObject("Gate").AddComponent<TurnWheelActivatedBy>());
		gate.pos2.transform.position = new Vector3(0, 4, 0);
		tw.activatedObj = gate;
		return tw;
	}

	[Fact]
	public void TurningTheWheelRaisesItsObjectAndLetsThePlayerGoAfterItsTurns()
	{
		TurnWheelActivatedBy gate;
		TurnWheel tw = Wheel(out gate);
		Transform wheel = tw.transform;
		// For the first two steps the player is untagged.
		Scenes.player.tag = "Untagged";
		Host.Step();
		Host.Step();
		Scenes.player.tag = "Player";

		// E pressed outside the area does nothing, so the player stays unparented.
		Host.Press(KeyCode.E);
		Host.Run(0.3f);
		Assert.Null(P.parent);
		P.position = new Vector3(0, 0, 3);
		Host.Step();
		// Inside the area, E snaps the player to (0, 0, 4) under the wheel and takes control.
		Host.Press(KeyCode.E);
		Host.Run(0.3f);
		Assert.Equal(new Vector3(0, 0, 4), P.position);
		Assert.Same(wheel, P.parent);
		Assert.False(Scenes.movement.isControllable);
		Host.KeyDown(KeyCode.R);
		Host.Run(0.5f);
		// The gate rises 4 over 2 turns, 2 per turn. It is near y 1 at 0.5 s and between 2 and 2.5
		// after the first turn at 1.1 s.
		Assert.InRange(gate.model.transform.position.y, 0.5f, 1.5f);
		Host.Run(0.6f);
		Assert.Equal(1, tw.nTurns);
		Assert.InRange(gate.model.transform.position.y, 2, 2.5f);
		Host.Run(1);
		// After the second turn the gate is at 4 and the player is released with control.
		Host.KeyUp(KeyCode.R);
		Host.Step();
		Assert.Equal(2, tw.nTurns);
		Assert.Equal(4, gate.model.transform.position.y, 2);
		Assert.Null(P.parent);
		Assert.True(Scenes.movement.isControllable);
	}

	[Fact]
	public void AnAutoWheelTurnsAllItsTurnsByItself()
	{
		TurnWheelActivatedBy gate;
		TurnWheel tw = Wheel(out gate);
		// With isAuto, one E press runs both turns within 2.5 s without holding R.
		tw.isAuto = true;
		P.position = new Vector3(0, 0, 3);
		Host.Step();
		Host.Press(KeyCode.E);
		Host.Run(2.5f);
		Assert.Equal(2, tw.nTurns);
		Assert.Equal(4, gate.model.transform.position.y, 2);
		Assert.Null(P.parent);
		Assert.True(Scenes.movement.isControllable);
	}

	[Fact]
	public void CratesBreakUnderAnAttackingSwordOrAShot()
	{
		GameObject crate = Scenes.Box("Crate", new Vector3(3, 0.5f, 3), new Vector3(0.3f, 0.3f, 0.3f), false);
		Host.Fill(crate.AddComponent<BreakBox>());
		GameObject other = (GameObject)Object.Instantiate(crate, new Vector3(-3, 0.5f, 3), Quaternion.identity);
		Host.Step();
		crate.transform.position = new Vector3(0, 0.5f, 0.5f);
		// Walking into the crate without attacking leaves it whole.
		Host.Step();
		Assert.False(crate == null);

		crate.transform.position = new Vector3(3, 0.5f, 3);
		// The crate is moved off, Z is pressed, and the crate is brought back into reach. Two
		// steps later it is destroyed, and partyBreak plus a coin or heart drop exist.
		Host.Press(KeyCode.Z);
		crate.transform.position = new Vector3(0, 0.5f, 0.5f);
		Host.Step();
		Host.Step();
		Assert.True(crate == null);
		Assert.NotNull(GameObject.Find("partyBreak(Clone)"));
		Assert.True(GameObject.Find("coins(Clone)") || GameObject.Find("heart(Clone)"));

		// A shot breaks the copy made from the first crate.
		Scenes.Shoot(other);
		Host.Step();
		Assert.True(other == null);
	}

	[Fact]
	public void ShieldRisesOnEntryAndFallsFiveSecondsAfterLeaving()
	{
		GameObject trigger = Scenes.Box("Shield", new Vector3(0, 0.5f, 3), Vector3.one, true);
		trigger.tag = "RiseShield";
		trigger.AddComponent<AudioSource>();
		RiseShield rs = Host.Fill(trigger.AddComponent<RiseShield>());
		Host.Step();
		P.position = new Vector3(0, 0, 3);
		// Standing in the trigger raises the shield to y 5 within 0.6 s.
		Host.Run(0.6f);
		Assert.Equal(5, rs.shield.transform.position.y, 2);
		P.position = Vector3.zero;
		// After the player leaves, the shield stays up 4.9 s and is down by 5.6 s.
		Host.Run(4.9f);
		Assert.Equal(5, rs.shield.transform.position.y, 2);
		Host.Run(0.7f);
		Assert.Equal(0, rs.shield.transform.position.y, 2);
	}

	[Fact]
	public void TeleportMovesThePlayerToItsDestination()
	{
		GameObject door = Scenes.Box("Door", new Vector3(0, 0.5f, 3), Vector3.one, true);
		door.tag = "GoTeleport";
		door.AddComponent<GoInside>().destination = Point("Inside", new Vector3(10, 0, 10));
		P.position = new Vector3(0, 0, 3);
		// One step on the GoTeleport trigger moves the player straight to the destination.
		Host.Step();
		Assert.Equal(new Vector3(10, 0, 10), P.position);
	}

	[Fact]
	public void CrosshairMovesByKeysOrStickNeverOutOfItsArea()
	{
		GameObject aim = Host.Blank("Crosshair");
		MoveableCrosshair mc = aim.AddComponent<MoveableCrosshair>();
		mc.area = Host.Blank("Area");
		mc.area.transform.localScale = new Vector3(2, 1, 1);
		mc.speed = 4;
		mc.isTouch = false;
		Host.Step();
		// The crosshair stays hidden until canMove is set.
		Assert.False(aim.renderer.enabled);
		mc.canMove = true;
		Host.SetAxis("Horizontal", 1);
		// Speed 4 for a second of full right input would move it 4, yet it is expected to stop
		// between x 1.9 and 2.
		Host.Run(1);
		Assert.True(aim.renderer.enabled);
		Assert.InRange(aim.transform.position.x, 1.9f, 2);
		Host.SetAxis("Horizontal", 0);
		// In touch mode the stick's Y moves it along z, with distance kept under 2.
		mc.isTouch = true;
		Scenes.stick.AxisY = 1;
		Host.Run(1);
		Assert.True(aim.transform.position.z > 0.1f);
		Assert.True(mc.distance < 2);
	}

	[Fact]
	public void SmallBehavioursSpinFacePlaceReloadAndVanish()
	{
		RotateObject spin = new GameObject("Spin").AddComponent<RotateObject>();
		spin.rotateSpeed = 90;
		JustLook look = new GameObject("Look").AddComponent<JustLook>();
		look.transform.position = new Vector3(0, 2, 4);
		SceneInstantiate place = new GameObject("Place").AddComponent<SceneInstantiate>();
		place.objetos = new[] { Host.Prefab(new GameObject("Thing")) };
		KillMePlease kill = new GameObject("Vanish").AddComponent<KillMePlease>();
		kill.time = 0.5f;
		KillMePlease keep = new GameObject("Keep").AddComponent<KillMePlease>();
		keep.time = 0.5f;
		keep.needToDie = false;
		Host.Run(1);
		// 90 degrees a second for 1 s gives about 90 about z. JustLook at (0, 2, 4) ends facing
		// Vector3.back, and SceneInstantiate places its clone at (150, -150, 150).
		Assert.InRange(spin.transform.eulerAngles.z, 88, 92);
		Assert.Equal(Vector3.back, look.transform.forward);
		Assert.Equal(new Vector3(150, -150, 150), GameObject.Find("Thing(Clone)").transform.position);
		// After time 0.5 the first KillMePlease has destroyed its object, while needToDie false
		// keeps the second.
		Assert.True(kill == null);
		Assert.False(keep == null);

		new GameObject("TouchReset").AddComponent<TouchReset>();
		Host.Step();
		GameObject before = Scenes.player;
		// One touch reloads the stage: the old player is destroyed, a new Player exists and the
		// level is still Level1_samurai.
		Host.SetTouches(1);
		Host.Step();
		Assert.True(before == null);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal("Level1_samurai", Application.loadedLevelName);
	}
}
