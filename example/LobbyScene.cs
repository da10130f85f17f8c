// Builds the game's first scene, the lobby ("1_lobby"), in code, the way the scene file would set it
// up: SaveMaster, the SoundManager, the LobbyController with what it references, and the camera.
using UnityEngine;

public static class LobbyScene
{
	/// <summary>
	/// Objects go straight into the scene, each with only the components added here. Host.Fill runs
	/// last because it fills only the LobbyController fields that are still unset, so every
	/// reference assigned above is kept and the remaining fields get placeholders named after them.
	/// </summary>
	public static void Build()
	{
		new GameObject("SaveMaster").AddComponent<SaveMaster>();
		new GameObject("SoundManager").AddComponent<SoundManager>();

		GameObject cam = new GameObject("Main Camera");
		// This tag is what lets Camera.main, and so Host.Click, find this camera; the Camera
		// component itself is added a few lines below, where it is assigned to mainCam.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0.961f, 3.646f);
		cam.transform.rotation = Quaternion.Euler(4, 180, 0);

		GameObject lobby = new GameObject("LobbyController");
		lobby.AddComponent<AudioSource>();
		LobbyController lc = lobby.AddComponent<LobbyController>();
		lc.mainCam = cam.AddComponent<Camera>();

		// the main menu, in front of the camera
		lc.boy = Clickable("Prefab_generic_M", -0.4f, 0.8f, 2, lc, "boy");
		lc.girl = Clickable("Prefab_generic_F", 0.4f, 0.8f, 2, lc, "girl");
		// With null in place of the controller, these four get only a collider and no MouseOver
		// script.
		lc.tvScreen = Clickable("TvScreen", 0, 1.3f, 2, null, null);
		lc.soundOn = Clickable("SoundOn", -0.3f, 1.1f, 1.9f, null, null);
		lc.soundOff = Clickable("SoundOff", 0.3f, 1.1f, 1.9f, null, null);
		lc.backButton = Clickable("BackButton", 0, 0.4f, 0.9f, null, null);
		lc.backButton.SetActive(false);

		// the chapters, below the camera's second place
		lc.samurai = Clickable("Prefab_samurai_M", -0.5f, 0.42f, 0.3f, lc, "samurai");
		lc.spaceMan = Clickable("Prefab_astronaut_M", 0.1f, 0.42f, 0.3f, lc, "spaceMan");
		lc.pirate = Clickable("Prefab_pirate_M", 0.7f, 0.42f, 0.3f, lc, "pirateMan");
		// The three female chapters stand on the same three spots as the three male ones above.
		lc.ninja = Clickable("Prefab_ninja_F", -0.5f, 0.42f, 0.3f, lc, "ninja");
		lc.spaceWoman = Clickable("Prefab_astronaut_F", 0.1f, 0.42f, 0.3f, lc, "spaceWoman");
		lc.pirateFemale = Clickable("Prefab_pirate_F", 0.7f, 0.42f, 0.3f, lc, "pirateWoman");
		foreach (GameObject chapter in new[] { lc.samurai, lc.spaceMan, lc.pirate, lc.ninja, lc.spaceWoman, lc.pirateFemale })
			chapter.SetActive(false);

		// Each call gives three placeholders named after the given name with 0, 1 and 2 added, for
		// example samuraiMedal0 to samuraiMedal2.
		lc.samuraiMedal = Blanks("samuraiMedal");
		lc.spaceMedal = Blanks("spaceMedal");
		lc.pirateMedal = Blanks("pirateMedal");
		lc.boyPos = Place("boyPos", -0.4f, 1.1f, 2);
		lc.girlPos = Place("girlPos", 0.4f, 1.1f, 2);
		lc.partyChangeChars = Host.Prefab(Host.Blank("partyChangeChars"));
		Host.Fill(lc);
	}

	static GameObject Clickable(string name, float x, float y, float z, LobbyController lc, string mouseOverName)
	{
		GameObject go = Host.Blank(name);
		go.transform.position = new Vector3(x, y, z);
		// Host.ScreenPoint aims a click at this collider's centre, so a clickable needs it; it is
		// a 0.3 cube around the given position.
		go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		if (lc) {
			MouseOver mo = go.AddComponent<MouseOver>();
			mo.lobbyControl = lc.gameObject;
			mo.name = mouseOverName;
		}
		return go;
	}

	/// <summary>
	/// Makes a bare position marker with no renderer and no collider.
	/// </summary>
	static Transform Place(string name, float x, float y, float z)
	{
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	static GameObject[] Blanks(string name)
	{
		return new[] { Host.Blank(name + "0"), Host.Blank(name + "1"), Host.Blank(name + "2") };
	}
}
