/*
 * Runs the update flow against a local test server and checks its effects. Each test calls
 * Scene.Reset, serves a config file and asset bundles, and points the config host and the bundle
 * host at the server's port or a closed one. It then advances the host frame by frame and checks
 * UI state, PlayerPrefs and which levels were loaded. The same pattern covers the update screen,
 * the download-all panel, the new-version prompt and some screen helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpdateTests
{
	/// <summary>
	/// Scene.Config(n) serves a config for version n, and bundle URLs take that number as a suffix:
	/// Config(1) leads to "dockyard_1".
	/// </summary>
	const string ConfigPath = "/HNY/Unity5.4/config.json";
	/// <summary>
	/// True if the level was loaded at any point, not just now: test one checks Loading01 here and
	/// then finds MainMenu current.
	/// </summary>
	static bool Loaded(string level) { return Application.LoadedLevels.Contains(level); }

	[Fact]
	public void UpdateScreenFetchesConfigDownloadsTheThreeBundlesAndGoesOnToLoading()
	{
		Scene.Reset();
		using (var server = new Scene.Server())
		{
			server.File(ConfigPath, Scene.Config(1));
			// Held bundles stop at half their bytes until server.Release, so the test can check
			// the screen mid-download.
			foreach (var n in new[] { "dockyard", "dubai", "hotel" }) server.Bundle(n, held: true);
			// The first port serves the config and the second serves the bundles; the offline
			// tests close only the first.
			Scene.MapHosts(server.Port, server.Port);
			var update = Scene.UpdateScreen();
			Host.Step();

			// each bundle has half its bytes: the bar and the message stand at 50%
			Assert.True(Scene.StepUntil(() => update.progressBar.fillAmount >= 0.5f));
			Assert.Equal("Downloading Assets : 50", update.messageObj.text);
			string link = GameConsts.Consts.ASSETBUNDLE_LINK;
			// The cached value is each bundle's link plus name plus "_" plus the config version,
			// joined by commas; the offline test seeds this key by hand.
			Assert.Equal(link + "dockyard_1," + link + "dubai_1," + link + "hotel_1", PlayerPrefs.GetString(AssetBundleDataManager.CONFIG_KEY));
			Assert.False(Loaded("Loading01"));

			server.Release();
			Assert.True(Scene.StepUntil(() => Loaded("Loading01")));
			// After a successful download, each bundle's upper-case key holds 1, whatever the
			// config version.
			Assert.Equal(new[] { 1, 1, 1 }, new[] { "DOCKYARD", "DUBAI", "HOTEL" }.Select(k => PlayerPrefs.GetInt(k)));
			// Loading01 reads LevelToLoad 10, and one more step takes it on to MainMenu.
			Assert.Equal(10, PlayerPrefs.GetInt("LevelToLoad"));
			Host.Step();
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void OfflineTheCachedConfigIsUsedAndAFailedBundleOffersRetryAndSkip()
	{
		Scene.Reset();
		string link = GameConsts.Consts.ASSETBUNDLE_LINK;
		// Seeds version-2 URLs so the screen can go on from the cache while the config host is
		// closed.
		PlayerPrefs.SetString(AssetBundleDataManager.CONFIG_KEY, link + "dockyard_2," + link + "dubai_2," + link + "hotel_2");
		using (var server = new Scene.Server())
		{
			// Hotel is never served, so only its download fails.
			server.Bundle("dockyard");
			server.Bundle("dubai");
			Scene.MapHosts(Scene.ClosedPort(), server.Port);
			var update = Scene.UpdateScreen();
			Host.Step();

			Assert.True(Scene.StepUntil(() => update.retryBtn.activeSelf));
			Assert.True(update.skipBtn.activeSelf);
			Assert.Equal("Check your connection and Press 'RETRY'", update.messageObj.text);

			update.OnRetry(); // the Retry button
			Assert.False(update.retryBtn.activeSelf);
			Assert.False(update.skipBtn.activeSelf);
			Assert.True(Scene.StepUntil(() => update.retryBtn.activeSelf));
			// Hotel is requested twice: once at first and once after OnRetry.
			Assert.Equal(2, server.HitsOf(Scene.BundlePath + "hotel"));
			Assert.False(Loaded("Loading01"));

			// Skip goes on to Loading01 even though a bundle has failed.
			update.OnSkip(); // the Skip button
			Host.Step();
			Assert.True(Loaded("Loading01"));
			Assert.Equal(10, PlayerPrefs.GetInt("LevelToLoad"));
		}
	}

	[Fact]
	public void DownloadAllPanelShowsTheCircularProgressThenLogin()
	{
		Scene.Reset();
		using (var server = new Scene.Server())
		{
			server.File(ConfigPath, Scene.Config(3));
			foreach (var n in new[] { "dockyard", "dubai", "hotel" }) server.Bundle(n, held: true);
			Scene.MapHosts(server.Port, server.Port);
			var panel = Scene.DownloadAllPanel();
			var ring = GameObject.Find("Ring").GetComponent<Renderer>().material;
			var text = panel.transform.Find("ConnectionText").GetComponent<TextMesh>();
			var circle = panel.transform.Find("Circle").gameObject;
			var login = panel.transform.Find("LoginBtn").gameObject;

			Host.Step();
			// The circle stays hidden and _Cutoff stays at 1 until bytes arrive.
			Assert.False(circle.activeSelf);
			Assert.Equal(1f, ring.GetFloat("_Cutoff"));

			// _Cutoff is 1 minus the fraction done: each bundle half done gives 1 - 0.5 = 0.5.
			Assert.True(Scene.StepUntil(() => ring.GetFloat("_Cutoff") <= 0.5f));
			Assert.True(circle.activeSelf);
			Assert.Equal("Please wait dowloading content....", text.text);
			Assert.False(panel.backButton.activeSelf);

			server.Release();
			// Login shows only after all three bundles finish, and the back button comes back with
			// it.
			Assert.True(Scene.StepUntil(() => login.activeSelf));
			Assert.False(circle.activeSelf);
			Assert.False(text.gameObject.activeSelf);
			Assert.True(panel.backButton.activeSelf);
		}
	}

	// a bundle the server doesn't have fails: the ring keeps showing the other two as done, and no login
	[Fact]
	public void DownloadAllPanelKeepsShowingTheDoneBundlesWhenOneFails()
	{
		Scene.Reset();
		using (var server = new Scene.Server())
		{
			server.File(ConfigPath, Scene.Config(5));
			server.Bundle("dockyard");
			server.Bundle("dubai");
			Scene.MapHosts(server.Port, server.Port);
			var panel = Scene.DownloadAllPanel();
			var ring = GameObject.Find("Ring").GetComponent<Renderer>().material;
			// Waits until the third bundle-list entry reports FAILED.
			Assert.True(Scene.StepUntil(() => GameConsts.ABList[2].GetStatus() == AssetBundleManager.Status.FAILED));
			// Extra frames after the failure must raise no errors.
			Host.Step(3);
			Assert.Empty(Host.Errors);
			// Two of three done: 1 - 2/3 = 1/3, compared to three decimals.
			Assert.Equal(1f / 3f, ring.GetFloat("_Cutoff"), 3);
			Assert.False(panel.transform.Find("LoginBtn").gameObject.activeSelf);
		}
	}

	[Fact]
	public void NewVersionPromptDownloadOpensTheStoreAndLaterHidesIt()
	{
		Scene.Reset();
		// Cleared first so the test can see Later set it.
		BundleVersionChecker.IsVersionCheckDone = false;
		var prompt = Scene.NewVersionPrompt(NewVersionInfo.UpdateType.eUT_UPDATEINFO);
		Host.Step();
		var later = prompt.transform.Find("Later").gameObject;
		Assert.True(later.activeSelf);

		var download = prompt.transform.Find("Download").gameObject;
		// Pressing swaps the sprite to Highlight, and releasing swaps it back to Normal and opens
		// the store link.
		Host.MouseDown(Scene.ScreenPoint(download));
		Host.Step();
		Assert.Equal("Highlight", download.GetComponent<SpriteRenderer>().sprite.name);
		Host.MouseUp(Scene.ScreenPoint(download));
		Host.Step();
		Assert.Equal("Normal", download.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(new[] { NewVersionInfo.ANDROID_STORE_LINK }, Application.OpenedURLs);

		// Later hides the prompt and marks the version check done.
		Scene.Click(later);
		Assert.False(prompt.gameObject.activeSelf);
		Assert.True(BundleVersionChecker.IsVersionCheckDone);
	}

	[Fact]
	public void ScreenHelpersRemoveTheSplashPlaceByPixelsAndLoopAudioWithTheSfxMute()
	{
		Scene.Reset();
		var splash = Scene.Obj("Splash", null, default(Vector3), typeof(SplashImage));
		var cam = Scene.Camera(new Vector3(0, 0, -10));
		cam.gameObject.AddComponent<OrthographicSetup>();
		Assert.True(cam.orthographic);
		Assert.Equal(240f, cam.orthographicSize); // half the 480-pixel screen: one world unit a pixel
		var hud = Scene.Obj("PauseBtn", null, default(Vector3), typeof(ScreenPlacement)).GetComponent<ScreenPlacement>();
		hud.pixelOffset = new Vector2(10, 20);
		var loop = Scene.Obj("Ambience", null, default(Vector3), typeof(AudioSource)).GetComponent<AudioSource>();
		loop.clip = Scene.Clip("Ambience", 1f);
		loop.gameObject.AddComponent<PlayAudioUtility>();

		// At one unit a pixel, 390 = 400 - 10 and 220 = 240 - 20: the pixel offset moves inward
		// from each corner of an 800 by 480 screen.
		var corners = new[] { (ScreenPosition.UpperLeft, -390, 220), (ScreenPosition.UpperRight, 390, 220), (ScreenPosition.LowerLeft, -390, -220), (ScreenPosition.LowerRight, 390, -220) };
		foreach (var (corner, x, y) in corners)
		{
			hud.position = corner;
			Host.Step();
			Assert.True(Vector3.Distance(new Vector3(x, y, 0), hud.transform.position) < 1e-3f, corner + " at " + hud.transform.position);
		}
		Assert.True(loop.isPlaying);
		Assert.False(loop.mute);

		SingleTon<AudioManager>.Instance.MuteSFX = true; // the player turns SFX off: the next loop plays muted
		// The clip lasts 1 s, so by 1.2 s the loop has restarted and picked up the mute.
		Host.Run(1.2f);
		Assert.True(loop.isPlaying);
		Assert.True(loop.mute);
		// The splash still exists at this point.
		Assert.True(splash != null);
		Host.Run(0.2f); // 1.5 s after its start
		Assert.True(splash == null);
	}

	[Fact]
	public void WithNoConfigFromTheServerOrTheCacheRetryAndSkipShowAndRetryFetchesItAgain()
	{
		Scene.Reset();
		using (var server = new Scene.Server())
		{
			// No config on the server and none cached, so the screen offers Retry and Skip.
			Scene.MapHosts(Scene.ClosedPort(), server.Port);
			var update = Scene.UpdateScreen();
			Host.Step();
			Assert.True(Scene.StepUntil(() => update.retryBtn.activeSelf));
			Assert.True(update.skipBtn.activeSelf);
			Assert.Equal("Check your connection and Press 'RETRY'", update.messageObj.text);

			server.File(ConfigPath, Scene.Config(4)); // a version no other test has cached
			foreach (var n in new[] { "dockyard", "dubai", "hotel" }) server.Bundle(n);
			Scene.MapHosts(server.Port, server.Port); // the connection is back
			update.OnRetry();
			// Retry fetches the config again and downloads all three bundles.
			Assert.True(Scene.StepUntil(() => Loaded("Loading01")));
			Assert.Equal(new[] { 1, 1, 1 }, new[] { "DOCKYARD", "DUBAI", "HOTEL" }.Select(k => PlayerPrefs.GetInt(k)));
		}
	}

	[Fact]
	public void AForcedUpdateOffersNoLater()
	{
		Scene.Reset();
		var prompt = Scene.NewVersionPrompt(NewVersionInfo.UpdateType.eUT_FORCEUPDATE);
		Host.Step();
		// A forced update hides Later, so the player cannot dismiss the prompt.
		Assert.False(prompt.transform.Find("Later").gameObject.activeSelf);
	}
}
