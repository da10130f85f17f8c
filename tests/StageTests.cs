/*
 * Builds a full Level1_samurai stage through Scenes.Stage and checks gameplay on it: camera follow
 * and item close-ups, damage and respawn, running out of lives, pick-ups and scoring, quest items,
 * pause, and the win and lose popups. Most tests use the LifeManager cached by the constructor. A
 * test that reloads the stage reads Scenes.life again, because the cached field still points at
 * the first stage. Popups are checked by the x position of their tagged plane: 2.0684 once shown,
 * 10 while hidden.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	LifeManager life;

	public StageTests()
	{
		// xUnit constructs the class once per test, so every test gets a fresh stage and a fresh
		// LifeManager reference.
		Scenes.Reset();
		Scenes.Stage("Level1_samurai");
		life = Scenes.life;
	}

	/// <summary>
	/// Reads the first object carrying the tag, which is how the popup planes are located.
	/// </summary>
	static float X(string tag) { return GameObject.FindGameObjectWithTag(tag).transform.position.x; }

	[Fact]
	public void CameraFollowsAndAnItemCloseUpFreezesTimeAndComesBack()
	{
		Transform cam = Scenes.camera.transform, p = Scenes.player.transform;
		// Half a second of full right input, then one step with the input released. The
		// camera-to-player offset must end exactly as it began.
		Vector3 offset = cam.position - p.position;
		Host.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Host.SetAxis("Horizontal", 0);
		Host.Step();
		Assert.Equal(offset, cam.position - p.position);

		CameraItens items = Scenes.camera.GetComponent<CameraItens>();
		items.cameraTable.position = new Vector3(7, 3, 7);
		Vector3 before = cam.position;
		// The close-up is expected to run as follows. By 1.5 s the camera sits on the table, time
		// is frozen and CameraFollow is off. It holds there 3 s more. By 6.1 s time runs again,
		// the camera is back where it was and follow is on again.
		items.cameraMoveTable();
		Host.Run(1.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(items.cameraTable.position, cam.position);
		Assert.False(Scenes.camera.GetComponent<CameraFollow>().enabled);
		Host.Run(3);
		Assert.Equal(items.cameraTable.position, cam.position);
		Host.Run(1.6f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(before, cam.position);
		Assert.True(Scenes.camera.GetComponent<CameraFollow>().enabled);
		// A further 1.1 s lets the camera fade finish; its overlay must end fully transparent.
		Host.Run(1.1f);
		Assert.Equal(0, iTween.CameraFadeAdd().renderer.material.color.a);
	}

	[Fact]
	public void HitsTakeLifeAndAtZeroAPlayerRespawnsAtTheLastCheckpoint()
	{
		// The ranged samurai weapon costs 20 (100 to 80) and an explosion 15 (80 to 65). The heart
		// material steps to heart2 and then heart3.
		Scenes.Touch("RangeWeaponEnemySamurai");
		Assert.Equal(80, life.playerLife);
		Assert.Same(life.heart2, life.heartObject.renderer.material);
		Scenes.Touch("Explosion");
		Assert.Equal(65, life.playerLife);
		Assert.Same(life.heart3, life.heartObject.renderer.material);

		// The checkpoint trigger sits at z 2 and its flag at (5, 0, 5). Stepping the player onto
		// the trigger must make that flag the LifeManager's spawn point.
		GameObject checkpoint = Scenes.Box("Checkpoint", new Vector3(0, 0.5f, 2), Vector3.one, true);
		checkpoint.AddComponent<SetRespawn>().checkPoint = Host.Blank("Flag");
		checkpoint.GetComponent<SetRespawn>().checkPoint.transform.position = new Vector3(5, 0, 5);
		Host.Run(0.2f);
		Scenes.player.transform.position = new Vector3(0, 0, 2);
		Host.Step();
		Assert.Same(checkpoint.GetComponent<SetRespawn>().checkPoint, life.spawPoint1);

		// At 10 life a 20-point hit costs a whole life: the count drops from 5 to 4 and the label
		// shows it. The Morra animator bool is set and control is removed. About 3 s later the
		// player is back at the flag with 100 life and control.
		life.playerLife = 10;
		Scenes.Touch("RangeWeaponEnemySamurai");
		Assert.Equal(4, life.qtdLifes);
		Assert.Equal("x 4", life.lifeQtdText.text);
		Assert.True(Scenes.Anim.GetBool("Morra"));
		Assert.False(Scenes.movement.isControllable);
		Host.Run(3.1f);
		Assert.Equal(new Vector3(5, 0, 5), Scenes.player.transform.position);
		Assert.Equal(100, life.playerLife);
		Assert.True(Scenes.movement.isControllable);

		// WaterDead costs a life at once, and within one step puts the player at the same
		// checkpoint flag.
		Scenes.Touch("WaterDead");
		Host.Step();
		Assert.Equal(3, life.qtdLifes);
		Assert.Equal(new Vector3(5, 0, 5), Scenes.player.transform.position);
	}

	[Fact]
	public void WithNoLivesLeftALifeIsDonatedOnceThenTheLosePopupComes()
	{
		// A fixed seed makes the random draw behind the donated life repeatable.
		Random.seed = 1;
		life.qtdLifes = 0;
		life.playerLife = 10;
		Scenes.Touch("RangeWeaponEnemySamurai");
		Host.Run(0.4f);
		// this seed draws under 70: the donated life
		Assert.Equal(2.0684f, X("PlanoRecebeuVida"), 3);
		// After the first death with no lives left, only the received-life plane is shown and the
		// donate plane stays hidden at 10.
		Assert.Equal(10, X("PlanoDoarVida"), 3);

		life.playerLife = 10;
		Scenes.Touch("RangeWeaponEnemySamurai");
		Host.Run(0.4f);
		// A second death, after the donation has been used, brings up the donate plane instead.
		Assert.Equal(2.0684f, X("PlanoDoarVida"), 3);
	}

	[Fact]
	public void PickUpsScoreAndTheWinPopupCountsUpAndSaves()
	{
		// The coin adds one to the coin count and its label, and the coin object is destroyed.
		Scenes.Touch("Coin");
		Assert.Equal(1, Scenes.score.coins);
		Assert.Equal("1", Scenes.score.coinsText.text);
		Assert.Null(GameObject.Find("Coin"));
		life.playerLife = 50;
		// Heart restores 30 life (50 to 80). GrapeCollect3 adds a life (5 to 6) and counts as one
		// of five collectibles. Sushi sets the special item and its lit material.
		Scenes.Touch("Heart");
		Assert.Equal(80, life.playerLife);
		Scenes.Touch("GrapeCollect3");
		Assert.Equal(6, life.qtdLifes);
		Assert.Equal("1/5", Scenes.score.collectsText.text);
		Scenes.Touch("Sushi");
		Assert.True(Scenes.score.specialObject);
		Assert.Same(Scenes.score.specialItemOn, Scenes.score.specialItem.renderer.material);
		Assert.Equal(10 + 500 + 1000 + 5000, Scenes.score.score);

		Scenes.Touch("Katana");
		// Touching Katana saves the score. Only collectible 3 is stored as 1, and the special item
		// flag is stored too.
		Assert.Equal(10510, PlayerPrefs.GetInt("SamuraiScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("SamuraiCollectible3"));
		Assert.Equal(0, PlayerPrefs.GetInt("SamuraiCollectible1"));
		Assert.Equal(1, PlayerPrefs.GetInt("SamuraiSpecialItem"));
		Host.Run(2.5f);
		// After 2.5 s the win popup shows the saved score and the 1/5 count. The first star is
		// full and the second is not, and nothing has been logged as an error.
		Assert.Equal(2.0684f, X("PlanoWin"), 3);
		Assert.Equal("10510", Scenes.score.winScore.text);
		Assert.Equal("1/5", Scenes.score.collectScore.text);
		Assert.Same(Scenes.score.starFull, Scenes.score.star1.renderer.material);
		Assert.NotSame(Scenes.score.starFull, Scenes.score.star2.renderer.material);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EndGameTriggerShowsTheWinPopup()
	{
		// The EndGame trigger is placed on the player, so the overlap alone opens the win popup
		// within 0.5 s.
		GameObject end = Scenes.Box("End", Scenes.player.transform.position, Vector3.one, true);
		end.AddComponent<EndGame>();
		Host.Run(0.5f);
		Assert.Equal(2.0684f, X("PlanoWin"), 3);
	}

	[Fact]
	public void QuestItemsAreEquippedWithAnArrowAndTheTableDoorAndGetItemActOnThem()
	{
		// posTable at x 3 is where the quest arrow is expected to appear.
		life.posTable.position = new Vector3(3, 1, 3);
		GetItem getItem = Scenes.Box("GetItem", new Vector3(0, 0.5f, 3), Vector3.one, true).AddComponent<GetItem>();
		// The GetItem compass and map objects start inactive, so the later check shows GetItem
		// turning them on.
		Host.Fill(getItem).compass.SetActive(false);
		getItem.map.SetActive(false);

		GameObject patio = life.lockPatio;
		// Picking up the compass equips its material, shows the equipped slot and freezes time.
		Scenes.Touch("Compass");
		Assert.True(life.gotCompass);
		Assert.Same(life.itemCompass, life.itemEquiped.renderer.material);
		Assert.True(life.itemEquiped.renderer.enabled);
		Assert.Equal(0, Time.timeScale);
		Host.Run(2.1f);
		// Unity's overloaded == reports a destroyed object as null even while the local reference
		// still exists. Here it shows lockPatio was destroyed within 2.1 s.
		Assert.True(patio == null);
		GameObject arrow = GameObject.Find("Arrow(Clone)");
		Assert.Equal(3, arrow.transform.position.x, 2);
		Host.Run(0.25f);
		// The arrow is expected to bob in y between 1.1 and 1.5 over the table.
		Assert.InRange(arrow.transform.position.y, 1.1f, 1.5f);
		Host.Run(5);

		// With gotMap set, walking into GetItem reactivates both the compass and the map.
		life.gotMap = true;
		Scenes.player.transform.position = new Vector3(0, 0, 3);
		Host.Step();
		Assert.True(getItem.compass.activeSelf);
		Assert.True(getItem.map.activeSelf);

		// Touching Table places the compass there. It hides the arrow, empties the equipped slot
		// and clears gotCompass.
		Scenes.Touch("Table");
		Assert.True(life.tableCompass.activeSelf);
		Assert.False(arrow.activeSelf);
		Assert.False(life.itemEquiped.renderer.enabled);
		Assert.False(life.gotCompass);
		Host.Run(7);

		Scenes.Touch("Key");
		Assert.Same(life.itemKey, life.itemEquiped.renderer.material);
		Host.Run(7);
		life.portaAberta.SetActive(false);
		// portaAberta is deactivated first, so the check shows OpenDoor switching it on and
		// portaFechada off.
		Scenes.Touch("OpenDoor");
		Assert.True(life.portaAberta.activeSelf);
		Assert.False(life.portaFechada.activeSelf);

		// The bomb ammo pick-up sets gotBombAmmo and equips itemAmmo.
		Scenes.Touch("AmmoBomb");
		Assert.True(life.gotBombAmmo);
		Assert.Same(life.itemAmmo, life.itemEquiped.renderer.material);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InterfaceArrowFadesInAndOutUntilItEnds()
	{
		GameObject hint = Host.Blank("Hint");
		FadeArrowInterface fade = hint.AddComponent<FadeArrowInterface>();
		hint.renderer.enabled = false;
		Host.Step();
		// After fadeOff the alpha falls near 0 within 0.98 s with the renderer hidden. The
		// renderer comes back 0.1 s later and is nearly opaque after 0.85 s more.
		fade.fadeOff();
		Host.Run(0.98f);
		Assert.InRange(hint.renderer.material.color.a, 0, 0.05f);
		Assert.False(hint.renderer.enabled);
		Host.Run(0.1f);
		Assert.True(hint.renderer.enabled);
		Host.Run(0.85f);
		Assert.InRange(hint.renderer.material.color.a, 0.9f, 1);
		// fadeEnd stops the cycle: the renderer turns off and the alpha stays at its value from
		// that moment.
		fade.fadeEnd();
		float alpha = hint.renderer.material.color.a;
		Host.Run(1);
		Assert.False(hint.renderer.enabled);
		Assert.Equal(alpha, hint.renderer.material.color.a);
	}

	[Fact]
	public void PauseSwitchesSoundAndConfirmedQuitLoadsTheLoadingScreen()
	{
		// P pauses: time freezes and the pause plane opens.
		Host.Press(KeyCode.P);
		Host.Run(0.4f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2.0684f, X("PlanoPause"), 3);
		// In the pause menu Backspace toggles AudioListener.pause and the sound button material.
		// On the second press the soundtrack must be playing again. Return resumes and hides the
		// plane.
		Host.Press(KeyCode.Backspace);
		Assert.True(AudioListener.pause);
		Assert.Same(life.soundOff, life.soundButton.renderer.material);
		Host.Press(KeyCode.Backspace);
		Assert.False(AudioListener.pause);
		Assert.True(GameObject.Find("Soundtrack").audio.isPlaying);
		Host.Press(KeyCode.Return);
		Host.Run(0.4f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(10, X("PlanoPause"), 3);

		Host.Press(KeyCode.P);
		// Escape from pause opens the confirm plane within 0.7 s. Return there loads
		// LoadingScreenLevel.
		Host.Press(KeyCode.Escape);
		Host.Run(0.7f);
		Assert.Equal(2.0684f, X("PlanoConfirm"), 3);
		Host.Press(KeyCode.Return);
		Assert.Equal("LoadingScreenLevel", Application.loadedLevelName);
	}

	[Fact]
	public void WinPopupGoesToTheNextSceneOrReplaysTheChapter()
	{
		life.nextScene = "Level2_space";
		Scenes.Touch("Katana");
		Host.Run(0.4f);
		// Backspace on the win popup loads LoadSamurai.
		Host.Press(KeyCode.Backspace);
		Assert.Equal("LoadSamurai", Application.loadedLevelName);

		// The stage is rebuilt, so Scenes.life is used rather than the stale field. Return is
		// pressed without waiting and must still load nextScene.
		Scenes.Stage("Level1_samurai");
		Scenes.life.nextScene = "Level2_space";
		Scenes.Touch("Katana");
		Host.Press(KeyCode.Return);
		Assert.Equal("Level2_space", Application.loadedLevelName);
	}

	[Fact]
	public void LosePopupReplaysOrDonatesAndSharesOrClosesToTheLobby()
	{
		life.qtdLifes = 0;
		// With no lives, the first of the two deaths uses the donated life and the second brings
		// up the lose popup.
		for (int i = 0; i < 2; i++) {
			life.playerLife = 10;
			Scenes.Touch("RangeWeaponEnemySamurai");
		}
		Host.Run(0.4f);
		Scenes.Button("Doar", 0);
		Scenes.Button("Share", 0.5f);
		// Clicking Doar opens the share-donate plane. Clicking Share reloads Level1_samurai within
		// 1.5 s and goes on to 1_lobby 0.6 s later.
		Host.Click(GameObject.Find("Doar"));
		Host.Run(0.7f);
		Assert.Equal(2.0684f, X("PlanoShareDoarVida"), 3);
		Host.Click(GameObject.Find("Share"));
		Host.Run(1.5f);
		Assert.Equal("Level1_samurai", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("1_lobby", Application.loadedLevelName);

		Scenes.Stage("Level1_samurai");
		Scenes.life.qtdLifes = 0;
		for (int i = 0; i < 2; i++) {
			Scenes.life.playerLife = 10;
			Scenes.Touch("RangeWeaponEnemySamurai");
		}
		// Return on the lose popup loads LoadSamurai.
		Host.Press(KeyCode.Return);
		Assert.Equal("LoadSamurai", Application.loadedLevelName);

		Scenes.Stage("Level1_samurai");
		// Clicking Fechar on a fresh stage loads 1_lobby.
		Host.Click(Scenes.Button("Fechar", 0));
		Assert.Equal("1_lobby", Application.loadedLevelName);
	}
}
