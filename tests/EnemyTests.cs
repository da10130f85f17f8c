/*
 * Checks the enemy, spawner and boss scripts by driving a staged samurai level frame by frame.
 * Each test moves the player by setting its position, advances time with Host.Run or Host.Step,
 * and hurts foes through Scenes.Shoot or the melee key. It then asserts on animator flags, life,
 * colours and the clones that appear. The constructor resets the host and stages the level before
 * every test, and Boss builds a boss rig the same way Scenes.Enemy builds an enemy.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts from a reset host and a
	/// freshly built stage with the player at the origin.
	/// </summary>
	public EnemyTests()
	{
		Scenes.Reset();
		Scenes.Stage("Level1_samurai");
	}

	static Transform P { get { return Scenes.player.transform; } }

	[Fact]
	public void EnemyRunsAtThePlayerAttacksIsHurtAndDiesDroppingCoins()
	{
		// The father starts 8 units ahead on z, so within 3.5 s it must have closed in by more
		// than 0.2 and be running.
		EnemyController ec = Scenes.Enemy(new Vector3(0, 0, 8));
		Transform father = ec.father.transform;
		Host.Run(3.5f);
		Assert.True(father.position.z < 7.8f);
		Assert.True(ec.GetComponent<Animator>().GetBool("Run"));

		// Puts the player 1.2 units on the near side of the father, close enough that after 1.6 s
		// the enemy is expected to be attacking.
		P.position = father.position - new Vector3(0, 0, 1.2f);
		Host.Run(1.6f);
		Assert.True(ec.attackTime);
		Assert.True(ec.GetComponent<Animator>().GetBool("Atk"));

		// Z is the melee key. Moving the player to 0.7 units before the step lets the swing land,
		// and one hit takes life to 95.
		Host.Press(KeyCode.Z);
		P.position = father.position - new Vector3(0, 0, 0.7f);
		Host.Step();
		Assert.Equal(95, ec.life);
		Assert.Equal(Color.red, ec.mesh.renderer.material.color);
		// The hit is expected to throw the father back more than 10 units beyond the player on z.
		Assert.True(father.position.z > P.position.z + 10);
		Host.Run(0.2f);
		// The red flash of the hit must be over within 0.2 s.
		Assert.Equal(Color.white, ec.mesh.renderer.material.color);

		// A shot takes 10 (95 to 85), so setting life to 10 below makes the next shot lethal.
		GameObject shot = Scenes.Shoot(ec.gameObject);
		Assert.Equal(85, ec.life);
		// Compared with == rather than Assert.Null, since a destroyed Unity object equals null
		// only through UnityEngine.Object's == operator.
		Assert.True(shot == null);

		ec.life = 10;
		Scenes.Shoot(ec.gameObject);
		Host.Step();
		Assert.True(father == null);
		// Instantiate names a clone after its prefab plus "(Clone)", so this finds the coins
		// dropped on death.
		Assert.NotNull(GameObject.Find("coins(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AShotEnemyKeepsOneRhythmOfRunningAndWaiting()
	{
		// Far enough at z 30 that the enemy keeps running and waiting instead of reaching the
		// player.
		EnemyController ec = Scenes.Enemy(new Vector3(0, 0, 30));
		Animator anim = ec.GetComponent<Animator>();
		Host.Run(1);
		Scenes.Shoot(ec.gameObject);
		// At 9.5 s after the start the enemy must be in a waiting phase, and one second later it
		// must be running again.
		Host.Run(8.5f);
		Assert.False(anim.GetBool("Run"));
		Host.Run(1);
		Assert.True(anim.GetBool("Run"));
	}

	[Fact]
	public void EnteringTheAreaLocksItSpawnsTheWaveAndTheLocksGoWhenAllAreDead()
	{
		// The SceneMasterIA object holds the enemy prefab that the spawn point instantiates.
		SceneMasterIA ia = new GameObject("__SceneMasterIA").AddComponent<SceneMasterIA>();
		EnemyController prefab = Scenes.Enemy(new Vector3(0, 0, 50));
		// Set before Host.Prefab so that every enemy in the wave carries the raised range.
		prefab.receiveDmgRange = 100;
		ia.enemyMelee = Host.Prefab(prefab.father);

		GameObject spawn = Scenes.Box("SpawnPoint", new Vector3(0, 0, 8), new Vector3(4, 1, 4), true);
		SpawnPoint sp = Host.Fill(spawn.AddComponent<SpawnPoint>());
		sp.quantitySpawn = 2;
		sp.timeBetweenSpawn = 0.2f;
		// The spawn point stays inactive until the area is entered, and Lock1 starts inactive so
		// that turning it on can be seen.
		spawn.SetActive(false);
		EnableSpawnPoint area = Host.Fill(Scenes.Box("Area", new Vector3(0, 0.5f, 3), new Vector3(2, 1, 2), true).AddComponent<EnableSpawnPoint>());
		area.trigger = spawn;
		area.withLocks = true;
		area.Lock1.SetActive(false);
		GameObject lock1 = area.Lock1;
		Host.Step();

		// Puts the player inside the area's trigger box, which is centred at z 3.
		P.position = new Vector3(0, 0, 3);
		Host.Step();
		Assert.True(lock1.activeSelf);
		Host.Run(2);
		GameObject[] wave = GameObject.FindGameObjectsWithTag("Enemy");
		// Two enemies 0.2 s apart are both out well within the 2 s run.
		Assert.Equal(2, wave.Length);
		Assert.Same(spawn, wave[0].GetComponent<EnemyController>().spawFather);
		// The spawned father stands at ground height, y 0 to two decimal places.
		Assert.Equal(0, wave[0].transform.parent.position.y, 2);

		Scenes.Shoot(wave[0]);
		Host.Step();
		// The locks must stay while any enemy of the wave lives. After the last one dies, both the
		// lock and the area component are destroyed.
		Assert.False(lock1 == null);
		Scenes.Shoot(wave[1]);
		Host.Step();
		Assert.True(lock1 == null);
		Assert.True(area == null);
	}

	[Fact]
	public void EnemyHelperMakesThePrefabOfTheGivenType()
	{
		EnemyHelper helper = Host.Fill(new GameObject("EnemyHelper").AddComponent<EnemyHelper>());
		// The enum value picks which prefab gets cloned, and the clone is placed at the given
		// position.
		GameObject made = helper.InstantiateEnemy(EnemyHelper.Enemies.PirateCanon, new Vector3(1, 2, 3), Quaternion.identity);
		Assert.Equal("pirateCanon(Clone)", made.name);
		Assert.Equal(new Vector3(1, 2, 3), made.transform.position);
	}

	/// <summary>
	/// A father with the CharacterController, a child box with the Animation clips the boss plays,
	/// a teleport trigger at z 20, and an attack-area trigger parented to the boss.
	/// </summary>
	static BossController Boss(int kind)
	{
		GameObject father = new GameObject("BossFather");
		father.transform.position = new Vector3(0, 0, 8);
		father.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		GameObject boss = Scenes.Box("Boss", new Vector3(0, 1, 8), new Vector3(1, 2, 1), false);
		boss.transform.parent = father.transform;
		boss.AddComponent<AudioSource>();
		Animation animation = boss.AddComponent<Animation>();
		foreach (string clip in new[] { "attack_melee", "attack", "attack_bomb", "idle", "walk" })
			animation.AddClip(new AnimationClip(clip, 0.5f), clip);
		BossController bc = Host.Fill(boss.AddComponent<BossController>());
		bc.father = father;
		bc.kindOfBoss = kind;
		bc.decisionMelee = -1;
		// A short decision time lets the boss act within the one- and two-second runs below.
		bc.timeToMakeDecisions = 0.5f;
		bc.bossTeleportArea = Scenes.Box("TeleportArea", new Vector3(0, 0, 20), new Vector3(4, 1, 4), true);
		Scenes.Box("BossArea", new Vector3(0, 1, 8), new Vector3(3, 2, 3), true).AddComponent<BossAttackArea>().transform.parent = boss.transform;
		return bc;
	}

	[Fact]
	public void BossWalksAttacksInItsAreaTeleportsShootsAndDropsItsItem()
	{
		BossController bc = Boss(1);
		Transform father = bc.father.transform;
		Host.Run(1);
		Assert.True(father.position.z < 7.5f);
		Assert.True(bc.animation.IsPlaying("walk"));

		// One unit in front of the father, within the boss's 3×3 attack area, so two frames are
		// enough to start the melee attack.
		P.position = father.position - new Vector3(0, 0, 1);
		Host.Step();
		Host.Step();
		Assert.True(bc.isAtk);
		Assert.True(bc.animation.IsPlaying("attack_melee"));

		// With the player far away, the boss is expected to teleport into the 4×4 area around z 20
		// (x within ±2, z 18 to 22) and shoot an arrow.
		P.position = new Vector3(0, 0, -10);
		Host.Run(2);
		Assert.InRange(father.position.x, -2, 2);
		Assert.InRange(father.position.z, 18, 22);
		Assert.NotNull(GameObject.Find("arrow(Clone)"));

		// Life 2 makes one shot lethal, and death drops the boss's item.
		bc.life = 2;
		Scenes.Shoot(bc.gameObject);
		Host.Step();
		Assert.True(father == null);
		Assert.NotNull(GameObject.Find("dropItem(Clone)"));
	}

	[Fact]
	public void PirateBossThrowsABombThatExplodes()
	{
		BossController bc = Boss(3);
		GameObject bomb = Host.Prefab(Scenes.Box("Bomb", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true));
		bomb.AddComponent<Rigidbody>();
		BossPirateBomb fuse = Host.Fill(bomb.AddComponent<BossPirateBomb>());
		fuse.timeToExplode = 1;
		// The bomb prefab goes in the arrow field, which the pirate boss (kind 3 here) throws.
		bc.arrow = bomb;
		Host.Step();
		P.position = bc.father.transform.position - new Vector3(0, 0, 1);
		Host.Run(0.2f);
		// Moving the player 1.5 units to the side after the boss has engaged means the bomb must
		// fly along +x with no z speed.
		P.position = bc.father.transform.position + new Vector3(1.5f, 0, 0);
		Host.Run(1.1f);
		GameObject thrown = GameObject.Find("Bomb(Clone)");
		Assert.True(thrown.rigidbody.velocity.x > 0.5f);
		Assert.Equal(0, thrown.rigidbody.velocity.z, 2);
		Assert.True(bc.animation.IsPlaying("attack_bomb"));
		// timeToExplode is 1 s, so 1.2 s more is past the fuse. The bomb is gone, leaving an
		// explosion and a damage sphere.
		Host.Run(1.2f);
		Assert.True(thrown == null);
		Assert.NotNull(GameObject.Find("explosion(Clone)"));
		Assert.NotNull(GameObject.Find("dmgSphere(Clone)"));
	}
}
