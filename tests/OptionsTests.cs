/*
 * Sets up a camera with the SFX and music toggle buttons and a GameOptions component, then checks
 * that clicks mute the AudioManager, swap the textures and save 0 or 1 to PlayerPrefs. A second
 * start over the saved data must bring the same settings back.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
	static GameOptions Build()
	{
		var cam = Scene.Camera(new Vector3(0, 0, -10));
		var sfx = Scene.Button("SFXOnOff", new Vector3(-2, 0, 0));
		Scene.Button("MusicOnOff", new Vector3(2, 0, 0));
		// Clearing the texture makes the first check prove that GameOptions sets it when it
		// starts.
		sfx.GetComponent<Renderer>().material.mainTexture = null;
		var options = cam.gameObject.AddComponent<GameOptions>();
		options.m_MainCam = cam;
		options.m_OnN = Scene.Tex("OnN"); options.m_OffN = Scene.Tex("OffN");
		options.m_OnH = Scene.Tex("OnH"); options.m_OffH = Scene.Tex("OffH");
		options.m_SelectClip = Scene.Clip("Select");
		// One frame is stepped so that GameOptions starts before the test uses it.
		Host.Step();
		return options;
	}

	static string TextureOf(string name) { return GameObject.Find(name).GetComponent<Renderer>().material.mainTexture.name; }

	[Fact]
	public void SoundTogglesMuteSaveAndAreRestoredOnTheNextStart()
	{
		// Reset returns the saved data, which is given back to the second start.
		string data = Scene.Reset();
		Build();
		Assert.Equal("OnN", TextureOf("SFXOnOff"));

		Scene.Click("SFXOnOff");
		Scene.Click("MusicOnOff");
		Assert.True(SingleTon<AudioManager>.Instance.MuteSFX);
		Assert.True(SingleTon<AudioManager>.Instance.MuteMusic);
		Assert.Equal("OffN", TextureOf("SFXOnOff"));
		// The -1 default tells a missing key apart from a saved 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SFX", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", -1));

		Scene.Click("MusicOnOff");
		Assert.False(SingleTon<AudioManager>.Instance.MuteMusic);
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC", -1));

		// a new start over the same saved data
		Scene.Reset(data);
		Build();
		Assert.True(SingleTon<AudioManager>.Instance.MuteSFX);
		Assert.False(SingleTon<AudioManager>.Instance.MuteMusic);
		Assert.Equal("OffN", TextureOf("SFXOnOff"));
		Assert.Equal("OnN", TextureOf("MusicOnOff"));
	}
}
