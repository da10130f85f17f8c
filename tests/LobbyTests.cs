/*
 * Drives the lobby scene through keys, mouse hover and clicks. It reads the results from
 * PlayerPrefs, materials, texts, active objects and the loaded level name. Before each test the
 * host is reset, LobbyScene.Build is registered as 1_lobby and loaded, one frame runs, and the
 * LobbyController is found by name.
 */
using UnityEngine;
using Xunit;

public class LobbyTests
{
	LobbyController lobby;

	public LobbyTests()
	{
		Scenes.Reset();
		Host.RegisterScene("1_lobby", LobbyScene.Build);
		Application.LoadLevel("1_lobby");
		Host.Step();
		lobby = GameObject.Find("LobbyController").GetComponent<LobbyController>();
	}

	[Fact]
	public void ArrowsHoverAndClickPickBoyOrGirl()
	{
		Host.Press(KeyCode.RightArrow);
		// PlayerSex 1 is the girl and 0 the boy, and the arrow moves to the chosen side.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSex"));
		Assert.Equal(lobby.girlPos.position, lobby.arrow.transform.position);
		Host.Press(KeyCode.LeftArrow);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSex"));

		// Hovering over the girl's screen point selects her without a click.
		Host.MoveMouse(Host.ScreenPoint(lobby.girl));
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerSex"));
		Host.Click(lobby.boy);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSex"));
		Assert.Equal(lobby.boyPos.position, lobby.arrow.transform.position);
	}

	[Fact]
	public void ChaptersUnlockBySavedScoresAndLoadTheirLevel()
	{
		// The prefs are written before 1.1 s pass, and the checks below expect the lobby to show
		// them by then. A score of 6000 earns the medal at index 1 but not the one at index 2, and
		// two collectibles show as 2/5.
		PlayerPrefs.SetInt("SamuraiScore", 6000);
		PlayerPrefs.SetInt("SamuraiCollectible2", 1);
		PlayerPrefs.SetInt("SamuraiCollectible5", 1);
		PlayerPrefs.SetInt("SamuraiSpecialItem", 1);
		Host.Run(1.1f);
		Assert.Same(lobby.goldMedal, lobby.samuraiMedal[1].renderer.material);
		Assert.NotSame(lobby.goldMedal, lobby.samuraiMedal[2].renderer.material);
		Assert.Equal("2/5", lobby.samuraiCollectText.text);
		Assert.Equal("6000", lobby.samuraiScoreText.text);
		Assert.Same(lobby.samuraiItemOn, lobby.samuraiItem.renderer.material);

		Host.Press(KeyCode.Return);
		Host.Run(2.2f);
		Host.Press(KeyCode.RightArrow);
		Host.Press(KeyCode.RightArrow);
		// Two steps right reach the blocked pirate chapter, where Return must leave the level
		// unchanged.
		Assert.True(lobby.pirateInfosBlocked.activeSelf);
		Host.Press(KeyCode.Return);
		Assert.Equal("1_lobby", Application.loadedLevelName);

		Host.Press(KeyCode.Escape);
		Host.Run(2.2f);
		Assert.True(lobby.instrMainMenu.activeSelf);
		Host.Press(KeyCode.Return);
		Host.Run(2.2f);
		Host.Press(KeyCode.RightArrow);
		// Back in the chapter list, one step right and Return are expected to load LoadSpace.
		Host.Press(KeyCode.Return);
		Assert.Equal("LoadSpace", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsSwitchSoundThroughSoundManager()
	{
		Host.Run(1.1f);
		Host.Click(lobby.tvScreen);
		Assert.Same(lobby.optionScreen, lobby.tvScreen.renderer.material);
		// In the options screen, right arrow turns the sound off by pausing the listener at volume
		// 0. The clicks then switch it through SoundManager.
		Host.Press(KeyCode.RightArrow);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		Host.Click(lobby.soundOn);
		Assert.False(AudioListener.pause);
		Host.Click(lobby.soundOff);
		Assert.False(GameObject.Find("SoundManager").GetComponent<SoundManager>().ligado);
		Host.Press(KeyCode.Return);
		Assert.Same(lobby.mainScreen, lobby.tvScreen.renderer.material);
		Assert.False(lobby.soundOn.activeSelf);
		Host.Press(KeyCode.Backspace);
		Host.Click(lobby.soundOn);
		Assert.False(AudioListener.pause);
	}
}
