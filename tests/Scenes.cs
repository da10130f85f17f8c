// Scene set-up that the tests share: a stage built in code the way the game's stage scenes join the
// scripts (the player rig, SceneMaster, the interface objects, the touch controls), and small parts.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scenes
{
	public static GameObject player, sceneMaster, camera, projectile;
	public static Movement movement;
	public static LifeManager life;
	public static ScoreMaster score;
	public static Dictionary<string, VCButtonBase> buttons;
	public static VCAnalogJoystickBase stick;

	public static void Reset()
	{
		Host.Reset();
		Host.Output = null;
	}

	// Loads a stage named name (a "1" in it makes it a samurai stage) with everything the player's scripts
	// look up, and lets the first second pass (the player hops once at the start: its last jump press is at 0).
	public static void Stage(string name)
	{
		Host.RegisterScene(name, BuildStage);
		Application.LoadLevel(name);
		Host.Step();
		Host.Run(1);
	}

	static void BuildStage()
	{
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), false).tag = "Ground";

		camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 2, -6);
		camera.AddComponent<CameraFollow>();
		Host.Fill(camera.AddComponent<CameraItens>());

		player = new GameObject("Player");
		player.tag = "Player";
		CharacterController cc = player.AddComponent<CharacterController>();
		cc.center = new Vector3(0, 0.5f, 0);
		cc.radius = 0.2f;
		cc.height = 1;
		player.AddComponent<AudioSource>();
		GameObject male = Model("Samurai", "M"), female = Model("Ninja", "F");
		Host.Blank("Trail").AddComponent<Trail>().transform.parent = player.transform;
		movement = Host.Fill(player.AddComponent<Movement>());
		movement.grb = movement.model = null;
		movement.isControllable = true;
		movement.jumpKey = KeyCode.Space;
		movement.moveSpeed = 2;
		movement.bulletPos = Child("BulletPos", player, new Vector3(0, 0.5f, 0.3f));
		movement.boxGrabPos = Child("BoxGrabPos", player, new Vector3(0, 1.2f, 0.5f));
		life = Host.Fill(player.AddComponent<LifeManager>());
		life.interfaceCam = camera.GetComponent<Camera>();
		life.arrow = Host.Prefab(Host.Blank("Arrow"));
		life.arrow.AddComponent<ArrowUpDown>();

		sceneMaster = new GameObject("SceneMaster");
		sceneMaster.tag = "SceneMaster";
		SceneMaster sm = sceneMaster.AddComponent<SceneMaster>();
		sm.maleModel = male;
		sm.femaleModel = female;
		sm.maleMeleeWeapon = male.transform.Find("SwordM").gameObject;
		sm.maleRangedWeapon = male.transform.Find("GunM").gameObject;
		sm.femaleMeleeWeapon = female.transform.Find("SwordF").gameObject;
		sm.femaleRangedWeapon = female.transform.Find("GunF").gameObject;

		score = Host.Fill(new GameObject("__ScoreMaster").AddComponent<ScoreMaster>());
		score.sceneName = "Samurai";
		GameObject soundtrack = new GameObject("Soundtrack");
		soundtrack.AddComponent<AudioSource>();
		Host.Fill(soundtrack.AddComponent<WaitToStartSound>());
		new GameObject("SoundManager").AddComponent<SoundManager>();
		new GameObject("LifeQtd").AddComponent<TextMesh>();
		foreach (string tag in new[] { "PlanoWin", "PlanoPause", "PlanoConfirm", "PlanoRecebeuVida", "PlanoDoarVida", "PlanoShareDoarVida", "Heart", "SoundBtn", "ItemEquip" }) {
			GameObject plane = Host.Blank(tag);
			plane.tag = tag;
			plane.transform.position = new Vector3(10, 0, 0);
		}

		stick = new GameObject("stick").AddComponent<VCAnalogJoystickBase>();
		stick.vcName = "stick";
		buttons = new Dictionary<string, VCButtonBase>();
		foreach (string button in new[] { "A", "Attack", "Jump", "Ranged", "Interact" }) {
			buttons[button] = new GameObject(button).AddComponent<VCButtonBase>();
			buttons[button].vcName = button;
		}
	}

	// A character model: an Animator with the body and head meshes, its sword and its gun.
	static GameObject Model(string name, string sex)
	{
		GameObject model = new GameObject(name);
		model.transform.parent = player.transform;
		model.AddComponent<Animator>();
		model.AddComponent<Animation>().AddClip(new AnimationClip("push", 1), "push");
		Host.Blank("P_Generic_rig_mesh_body").transform.parent = model.transform;
		Host.Blank("P_Generic_rig_mesh_head").transform.parent = model.transform;
		GameObject sword = Box("Sword" + sex, new Vector3(0, 0.5f, 0.4f), new Vector3(0.1f, 0.1f, 0.4f), true);
		sword.tag = "MeleeWeapon";
		sword.AddComponent<Renderer>();
		sword.transform.parent = model.transform;
		GameObject gun = Host.Blank("Gun" + sex);
		gun.transform.parent = model.transform;
		projectile = Host.Prefab(Box("Shot", Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true));
		projectile.tag = "RangedWeapon";
		projectile.AddComponent<Rigidbody>().useGravity = false;
		gun.AddComponent<RangedWeapon>().projectile = projectile;
		return model;
	}

	public static Transform Child(string name, GameObject parent, Vector3 localPosition)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent.transform;
		t.localPosition = localPosition;
		return t;
	}

	public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	// A trigger tagged tag where the player stands; the next frame's physics sends OnTriggerEnter.
	public static GameObject Touch(string tag)
	{
		GameObject go = Box(tag, player.transform.position + new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.5f, 0.5f), true);
		go.tag = tag;
		Host.Step();
		return go;
	}

	// A mouse button in front of the camera, the kind that the popups' raycasts look for.
	public static GameObject Button(string name, float x)
	{
		GameObject go = Box(name, camera.transform.position + new Vector3(x, 0, 2), new Vector3(0.3f, 0.3f, 0.1f), false);
		go.AddComponent<Renderer>();
		return go;
	}

	// An enemy as the game's prefabs join it: a father with the CharacterController, the enemy with its
	// controller and collider, and its attack area.
	public static EnemyController Enemy(Vector3 position)
	{
		GameObject father = new GameObject("EnemyFather");
		father.transform.position = position;
		CharacterController cc = father.AddComponent<CharacterController>();
		cc.center = new Vector3(0, 0.5f, 0);
		cc.radius = 0.3f;
		cc.height = 1;
		GameObject enemy = Box("Enemy", position + new Vector3(0, 0.5f, 0), new Vector3(0.6f, 1, 0.6f), false);
		enemy.tag = "Enemy";
		enemy.transform.parent = father.transform;
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AudioSource>();
		EnemyController ec = Host.Fill(enemy.AddComponent<EnemyController>());
		ec.father = father;
		ec.spawFather = null;
		ec.porcentagemParaIniciarAtk = 100;
		ec.areaAttack = Box("AttackArea", position + new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2), true);
		ec.areaAttack.transform.parent = enemy.transform;
		ec.areaAttack.AddComponent<EnemyAttack>().enemy = enemy;
		return ec;
	}

	// The player's shot, where it meets target.
	public static GameObject Shoot(GameObject target)
	{
		GameObject shot = (GameObject)Object.Instantiate(projectile, target.transform.position, Quaternion.identity);
		Host.Step();
		return shot;
	}

	public static void Press(string button)
	{
		buttons[button].Press();
		Host.Step();
		buttons[button].Release();
	}

	public static Animator Anim { get { return movement.anim; } }
}
