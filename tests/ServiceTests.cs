/*
 * Checks three standalone services: the save bootstrapper filling PlayerPrefs defaults, the
 * loading screen's delayed scene change, and the soundtrack's delayed start and switch to the boss
 * clip. Each test builds its own GameObject and advances time through Host.
 */
using UnityEngine;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// xUnit creates a new instance for every test, so Scenes.Reset runs before each one.
	/// </summary>
	public ServiceTests() { Scenes.Reset(); }

	[Fact]
	public void SaveMasterWritesMissingKeysAsZeroAndKeepsTheRest()
	{
		// The score saved before SaveMaster starts must still be 123 after its first step. Keys
		// that were absent must read 0 rather than the -1 fallback.
		PlayerPrefs.SetInt("SpaceScore", 123);
		new GameObject("SaveMaster").AddComponent<SaveMaster>();
		Host.Step();
		foreach (string stage in new[] { "Samurai", "Space", "Pirate" }) {
			Assert.True(PlayerPrefs.HasKey(stage + "SpecialItem"));
			for (int i = 1; i <= 5; i++) Assert.Equal(0, PlayerPrefs.GetInt(stage + "Collectible" + i, -1));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerSex", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("SamuraiScore", -1));
		Assert.Equal(123, PlayerPrefs.GetInt("SpaceScore"));
	}

	[Fact]
	public void LoadingScreenLoadsNextSceneAfterHalfASecond()
	{
		// With timeScale at 0 the load is still expected between 0.45 and 0.55 seconds.
		Time.timeScale = 0;
		new GameObject("Loading").AddComponent<ChangeScenes>().nextScene = "Level2_space";
		Host.Run(0.45f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Level2_space", Application.loadedLevelName);
	}

	[Fact]
	public void StageMusicStartsAfterAFifthOfASecondAndSwitchesToTheBoss()
	{
		GameObject soundtrack = new GameObject("Soundtrack");
		AudioSource source = soundtrack.AddComponent<AudioSource>();
		// Host.Fill returns the component with its clip fields already set, since scene and
		// sceneBoss are compared to source.clip directly.
		WaitToStartSound music = Host.Fill(soundtrack.AddComponent<WaitToStartSound>());
		Host.Run(0.15f);
		Assert.False(source.isPlaying);
		Host.Run(0.1f);
		Assert.Same(music.scene, source.clip);
		Assert.True(source.isPlaying);
		music.playBoss();
		Assert.Same(music.sceneBoss, source.clip);
	}
}
