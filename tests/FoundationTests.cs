/*
 * Three tests drive the simulated host through scene loads and frames, and check the shared
 * singletons. They check that SingleTon<T>.Instance finds an object placed in the scene, loses it
 * when that scene unloads, and keeps an instance it created itself across loads. They check that
 * AudioManager makes one source per clip at the caller's position, removes it when the clip ends,
 * and plays nothing when SFX is muted. They also check how SaveManager reads keys. Each test first
 * calls Scene.Reset or Scene.LoadLevel.
 */
using UnityEngine;
using Xunit;

/// <summary>The shared own classes every job rests on: SingleTon, AudioManager, SaveManager.</summary>
public class FoundationTests
{
	[Fact]
	public void SingleTonFindsTheSceneInstanceForgetsADestroyedOneAndKeepsOneItMadeAcrossLoads()
	{
		Scene.Reset();
		Host.SceneBuilders["A"] = () => Scene.Obj("LevelAudio", null, Vector3.zero, typeof(AudioManager));
		Host.SceneBuilders["B"] = () => Scene.Obj("LevelAudio", null, Vector3.zero, typeof(AudioManager));
		Host.LoadLevel("A");
		var first = SingleTon<AudioManager>.Instance;
		Assert.Equal("LevelAudio", first.name);
		Host.LoadLevel("B");
		var second = SingleTon<AudioManager>.Instance;
		// Loading B destroys the first instance, so Unity's overloaded == compares it equal to
		// null even though the reference still points at the old object.
		Assert.True(first == null && second != null);
		Assert.NotSame(first, second);

		var made = SingleTon<SaveManager>.Instance;
		Assert.Equal("SaveManager", made.name);
		Host.LoadLevel("A");
		Assert.Same(made, SingleTon<SaveManager>.Instance);
	}

	[Fact]
	public void AudioManagerPlaysAtTheCallerUntilTheClipEndsNeverRestartsAContinuousClipAndMutedPlaysNothing()
	{
		Scene.Reset();
		var at = Scene.Obj("Barrel", null, new Vector3(3, 0, 0));
		var audio = SingleTon<AudioManager>.Instance;
		var roll = Scene.Clip("Roll", 1f);
		// Ten calls in ten frames while the one-second clip is still playing must leave exactly
		// one source.
		for (int i = 0; i < 10; i++) { audio.PlayContinuously(roll, at.transform); Host.Step(); }
		Assert.Single(Object.FindObjectsOfType<AudioSource>());
		var source = GameObject.Find("AudioRoll");
		Assert.Equal(3f, source.transform.position.x);
		Host.Run(1f);
		Assert.Null(GameObject.Find("AudioRoll"));

		audio.Play(Scene.Clip("Step"), at.transform, true);
		Assert.Same(at.transform, GameObject.Find("AudioStep").transform.parent);

		audio.MuteSFX = true;
		audio.Play(Scene.Clip("Shot"), at.transform, 0.5f);
		Assert.Null(GameObject.Find("AudioShot"));
	}

	[Fact]
	public void SavedKeysAreThePlayerPrefsKeysSoTheLevelsUnloadClearsTheUpgrades()
	{
		Scene.LoadLevel();
		SingleTon<SaveManager>.Instance.SetString("CharlieChampion", "1,2");
		// A key that was never set reads as 0.
		Assert.Equal(0, SingleTon<SaveManager>.Instance.GetInt("Missing"));
		Application.LoadLevel("MainMenu");
		Host.Step();
		// Loading MainMenu leaves the key present (checked next) but its value reads as an empty
		// string.
		Assert.Equal("", SingleTon<SaveManager>.Instance.GetString("CharlieChampion"));
		Assert.True(SingleTon<SaveManager>.Instance.HasKey("CharlieChampion"));
	}
}
