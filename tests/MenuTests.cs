/*
 * Drives the main menu through its buttons, the back key, swipes and touches and checks what the
 * menu shows, what it saves to PlayerPrefs and which calls reach the ad, purchase and analytics
 * hosts. The tests cover the intro and panel navigation with an interstitial on every third back
 * press, the quit pop-up, the scrolling credits, character and level unlocks paid in diamonds, the
 * store's diamond packs and utilities, rewarded videos that pay 50, and the ads preloaded at
 * launch. Each test calls Scene.Reset first so diamonds, prefs and host records start empty, then
 * creates the menu with Scene.Menu before pressing anything.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using InMobiAds.Api;
using MeldeLia;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Unit id of the AdMob interstitial that the menu's back buttons show; one test fills it and
	/// two expect it in the hosts' records.
	/// </summary>
	const string AdMobInterstitial = "ADMOB_INTERSTITIAL_ANDROID_UNIT_ID";

	[Fact] // B1
	public void IntroShowsTheMenuAndBackButtonsReturnWithAnInterstitialEveryThirdPress()
	{
		Scene.Reset();
		AdMobHost.Fill(AdMobInterstitial);
		// The menu panel stays hidden during the intro and is up after two simulated seconds.
		var menu = Scene.Menu(1.9f);
		Assert.False(menu.m_Menu.activeSelf);
		Host.Run(2f);
		Assert.True(menu.m_Menu.activeSelf && menu.m_BttnExp2.activeSelf);
		// By then the showcased object has reached this resting position, checked to within 0.05.
		Assert.True(Vector3.Distance(menu.m_SpObject.transform.position, new Vector3(3.176044f, 0.139933f, -7.714657f)) < 0.05f);

		Scene.Press("OptnBttn");
		Assert.True(menu.m_Options.activeSelf && menu.m_Back.activeSelf);
		Assert.False(menu.m_SELLEROMain.activeSelf);
		Assert.True(menu.m_MainCam.transform.position.z > -9.05f); // zoomed in to m_InPos
		Scene.Press("MusicOnOff");
		Assert.True(SingleTon<AudioManager>.Instance.MuteMusic);
		// Muting music is saved as MUSIC = 0 as well as being set on the audio manager.
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC"));
		Scene.Press("BackBttn");
		Assert.False(menu.m_Options.activeSelf);
		Assert.True(menu.m_SELLEROMain.activeSelf);

		Scene.Press("DiamondsBttn");
		Assert.True(menu.m_BuyDiamonds.activeSelf);
		Scene.Escape(); // the back key does not count toward the interstitial
		Assert.False(menu.m_BuyDiamonds.activeSelf);
		Scene.Press("SinglePlayer_Button");
		Assert.True(menu.m_LevelSelect.activeSelf);
		Scene.Press("BckBtn2");
		Assert.False(menu.m_LevelSelect.activeSelf);
		// Two counted back presses so far, the options' BackBttn and BckBtn2, so no interstitial
		// has been shown yet.
		Assert.Empty(AdMobHost.Shown);

		Scene.Press("CharacterBttn");
		Assert.True(menu.m_CharObject.activeSelf);
		Scene.Press("BackBttn");
		Assert.False(menu.m_CharObject.activeSelf);
		// The third counted back press shows the interstitial, and closing it neither quits nor
		// does anything else.
		Assert.Equal(new[] { "Interstitial:" + AdMobInterstitial }, AdMobHost.Shown);
		AdMobHost.Close();
		Assert.False(Application.QuitRequested);
	}

	[Fact] // B2
	public void QuitPopupClosesOnBackAndYesQuitsAfterTheLoadedInterstitial()
	{
		Scene.Reset();
		InMobiHost.Fill();
		var menu = Scene.Menu();
		Scene.Escape();
		Assert.True(menu.m_QuitPopUp.activeSelf);
		Scene.Press("QuitBackBtn");
		Assert.False(menu.m_QuitPopUp.activeSelf);

		Scene.Escape();
		Scene.Press("QuitYesBtn");
		// With an InMobi interstitial loaded, Yes shows it first, then asks the application to
		// quit and closes the pop-up.
		Assert.Equal(new[] { "INMOBI_INTERSTITIAL_PLACEMENT_ID" }, InMobiHost.Shown);
		Assert.True(Application.QuitRequested);
		Assert.False(menu.m_QuitPopUp.activeSelf);
	}

	[Fact] // B3
	public void CreditsRollAfterThreeSecondsAndPauseWhileHeld()
	{
		Scene.Reset();
		var menu = Scene.Menu();
		Scene.Press("OptnBttn");
		Scene.Press("CreditsBtn");
		Assert.True(menu.m_Credits.activeSelf && menu.m_Back4.activeSelf);
		Assert.StartsWith("Developed by", Scene.TextOf("CreditsHeadings"));
		Assert.Contains("Vroovy Games", Scene.TextOf("CreditsNames"));
		var list = menu.m_CreditsList.transform;
		float z = list.localPosition.z;
		Host.Run(1.5f);
		Assert.Equal(z, list.localPosition.z); // still for three seconds
		Host.Run(1f);
		Assert.True(list.localPosition.z > z);
		z = list.localPosition.z;
		// Holding the mouse down stops the credits list where it is, and letting go lets it scroll
		// on by more than 0.05 within a second.
		Host.MouseDown(Vector2.zero);
		Host.Run(1f);
		Assert.Equal(z, list.localPosition.z, 3);
		Host.MouseUp(Vector2.zero);
		Host.Run(1f);
		Assert.True(list.localPosition.z > z + 0.05f);

		Scene.Press("BckBtn4");
		Assert.False(menu.m_Credits.activeSelf);
		// The credits' back button returns to the options panel, not the main screen.
		Assert.True(menu.m_Options.activeSelf);
	}

	[Fact] // B4
	public void CharacterSelectBrowsesUnlocksWithDiamondsAndSendsAShortPlayerToTheStore()
	{
		Scene.Reset();
		Scene.Diamonds = 150;
		var menu = Scene.Menu();
		Scene.Press("CharacterBttn");
		var select = menu.m_CharObject.GetComponentInChildren<CharacterSelection>();
		Assert.Equal("Charlie", Scene.TextOf("CharName"));
		// The first character is already owned, so no unlock button shows for it.
		Assert.False(select.m_UnlockBtn.activeSelf);

		Scene.Press("charRight");
		Assert.Equal("Tammy", Scene.TextOf("CharName"));
		Assert.Equal("100", Scene.TextOf("CharPrice"));
		Scene.Press("CharUnlockBtn");
		Assert.Equal("Are you Sure?", select.m_PopupText.text);
		Scene.Press("CharSelOkBttn");
		Assert.Equal(1, PlayerPrefs.GetInt("Char1"));
		// Unlocking the second character for 100 saves Char1 = 1 and leaves 150 - 100 = 50, which
		// the character screen's own text also shows.
		Assert.Equal(50, Scene.Diamonds);
		Assert.Equal("50", Scene.TextOf("DiamondsCharSelText"));
		Assert.False(select.m_UnlockBtn.activeSelf);

		Scene.Press("charRight");
		Assert.Equal("Jag", Scene.TextOf("CharName"));
		// Leaving the carousel just short of 120° checks that the next step still lands on the
		// next character.
		select.transform.localRotation = Quaternion.Euler(0, 119.99f, 0);	// as float drift can leave the carousel
		Scene.Press("charRight");
		Assert.Equal("Rohan", Scene.TextOf("CharName"));
		Scene.Press("charLeft");
		Scene.Press("CharUnlockBtn");
		// With 50 diamonds the character to the right of the start is too dear: the pop-up shows
		// the text from NotEnoughDim.txt, and OK closes the selection and opens the diamond store
		// without spending anything.
		Assert.Equal(File.ReadAllText(Path.Combine(Host.ResourcesFolder, "NotEnoughDim.txt")), select.m_PopupText.text);
		Scene.Press("CharSelOkBttn");
		Assert.False(select.gameObject.activeInHierarchy);
		Assert.True(menu.m_BuyDiamonds.activeSelf && menu.m_Back2.activeSelf);
		Assert.Equal(50, Scene.Diamonds);
	}

	[Fact] // B5
	public void LevelSelectSwipesShowsObjectivesAndStarsBuysALevelAndStartsOne()
	{
		Scene.Reset();
		Scene.Diamonds = 300;
		PlayerPrefs.SetInt("Level1Objective1", 1);
		PlayerPrefs.SetInt("Level1Objective3", 1);
		var menu = Scene.Menu();
		Scene.Press("SinglePlayer_Button");
		var lines = File.ReadAllLines(Path.Combine(Host.ResourcesFolder, "LevelObjectives.txt"));
		Assert.Equal(new[] { lines[1], lines[2], lines[3] }, new[] { Scene.TextOf("Objective1"), Scene.TextOf("Objective2"), Scene.TextOf("Objective3") });
		string Star(int n) { return GameObject.Find("Star1" + n).GetComponent<Renderer>().material.mainTexture.name; }
		// Objectives 1 and 3 were saved as met, yet the first two stars light up, so the stars
		// count objectives met rather than matching them one to one.
		Assert.Equal(new[] { "m_StarH", "m_StarH", "m_starN" }, new[] { Star(1), Star(2), Star(3) });

		// A drag from x = 600 to x = 200 moves one level forward; level 2 is playable (it has
		// PlayBtn) and level 3 is locked at 250.
		MenuScene.Swipe(new Vector2(600, 200), new Vector2(200, 200)); // finger moves left: next level
		Host.Run(1.5f);
		Assert.Equal(lines[4], Scene.TextOf("Objective1"));
		Assert.NotNull(GameObject.Find("PlayBtn"));
		MenuScene.Swipe(new Vector2(600, 200), new Vector2(200, 200));
		Host.Run(1.5f);
		Assert.Equal(lines[7], Scene.TextOf("Objective1"));
		Assert.Null(GameObject.Find("PlayBtn"));
		Assert.Equal("250", Scene.TextOf("LvlPrice"));

		Scene.Press("BuyLvlBtn");
		Assert.Equal("Are You Sure?", Scene.TextOf("LevelSelMsg1"));
		Scene.Press("LevelSelOkBttn");
		// 300 - 250 leaves 50 and saves Level3 = 1; the level's content still has to be
		// downloaded, which opens the AssetsUpdate scene.
		Assert.Equal(50, Scene.Diamonds);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
		Scene.Press("DownloadBtn"); // level 3 needs the DOCKYARD bundle first
		Assert.Equal("AssetsUpdate", Application.loadedLevelName);

		Host.LoadLevel("MainMenu");
		Host.Run(4f);
		Scene.Press("SinglePlayer_Button");
		Scene.Press("PlayBtn");
		// Playing level 1 stores LevelToLoad 2 and goes through Loading01 to Bank01.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelToLoad"));
		Assert.Equal(new[] { "Loading01", "Bank01" }, Application.LoadedLevels.TakeLast(2));
	}

	[Fact] // B6
	public void StoreTabsSwitchAndADiamondPackIsCreditedOnlyWhenPaid()
	{
		Scene.Reset();
		var menu = Scene.Menu();
		Scene.Press("DiamondsBttn");
		var store = menu.m_BuyDiamonds.GetComponent<StoreScreen>();
		Assert.True(store.m_DiamondsObj.activeSelf);
		Scene.Press("UtilitiesTab");
		Assert.True(store.m_ClothesObj.activeSelf);
		Assert.False(store.m_DiamondsObj.activeSelf);
		Scene.Press("DiamondsTab");
		Assert.True(store.m_DiamondsObj.activeSelf);

		Scene.Press("Buy1");
		Assert.Equal(new[] { "diamond_pack_500" }, GoogleIAB.Purchases);
		// A purchase the store has not paid for is recorded but adds no diamonds; only the paid
		// 3000 pack is credited.
		Assert.Equal(0, Scene.Diamonds);
		GoogleIAB.PayNextPurchase();
		Scene.Press("Buy3");
		Assert.Equal("diamond_pack_3000", GoogleIAB.Purchases[1]);
		Assert.Equal(3000, Scene.Diamonds);
		Assert.Equal("3000", store.m_CurrentDiamonds.text);

		// a free-diamond video finished away from the store is kept when the next pack is paid
		Scene.Press("BckBtn2");
		UnityAdsHost.Ready.Add("rewardedVideo");
		Scene.Press("FreeCoins");
		UnityAdsHost.Finish(ShowResult.Finished);
		Scene.Press("DiamondsBttn");
		GoogleIAB.PayNextPurchase();
		Scene.Press("Buy1");
		// The 50 from the free video, which finished while the store was closed, are kept: 3000 +
		// 50 + 500 = 3550.
		Assert.Equal(3550, Scene.Diamonds);
	}

	[Fact] // B7
	public void StoreUtilitiesAreBoughtWithDiamondsUntilTheyRunShort()
	{
		Scene.Reset();
		Scene.Diamonds = 120;
		var menu = Scene.Menu();
		Scene.Press("DiamondsBttn");
		Scene.Press("UtilitiesTab");
		// a second finger rests on the screen while the first taps Buy: one pack, one price
		Vector2 buy = Camera.main.WorldToScreenPoint(GameObject.Find("BuyBttn1").transform.position), rest = new Vector2(700, 50);
		Host.SetTouches(new Touch(buy, TouchPhase.Began)); Host.MouseDown(buy); Host.Step();
		Host.SetTouches(new Touch(buy, TouchPhase.Stationary), new Touch(rest, TouchPhase.Began)); Host.Step();
		Host.SetTouches(new Touch(buy, TouchPhase.Ended), new Touch(rest, TouchPhase.Stationary)); Host.MouseUp(buy); Host.Step();
		Host.SetTouches(); Host.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("HealthPack"));
		// One health pack at 50 takes 120 to 70 and the taser gun takes 70 to 20, so with 20 left
		// the shield is refused.
		Assert.Equal("70", Scene.TextOf("CurrentDiamonds"));
		Scene.Press("UtilityBG2");
		Scene.Press("BuyBttn2");
		Assert.Equal(1, PlayerPrefs.GetInt("TaserGun"));
		Assert.Equal(20, Scene.Diamonds);

		Scene.Press("UtilityBG3");
		Scene.Press("BuyBttn3");
		Assert.Equal(0, PlayerPrefs.GetInt("Shield"));
		Assert.Equal("Not enough Diamonds!", Scene.TextOf("StorePopUpText"));
		Assert.Null(GameObject.Find("ListHolder"));
		Scene.Press("StoreBackBttn");
		// The refusal pop-up hides the item list, and its back button brings the list back while
		// the pop-up's OK button stays ready for next time.
		Assert.Null(GameObject.Find("StorePopUp"));
		Assert.NotNull(GameObject.Find("ListHolder"));
		Assert.True(menu.m_BuyDiamonds.GetComponent<StoreScreen>().m_PopUp.transform.Find("StoreOkBttn").gameObject.activeSelf);
	}

	[Fact] // B8
	public void FreeCoinsShowsVideoNotLoadedOrPaysForAFinishedRewardedVideo()
	{
		Scene.Reset();
		var menu = Scene.Menu();
		Scene.Press("FreeCoins");
		var popup = GameObject.Find("LevelSelPopUp(Clone)");
		// With no video ready the pop-up says so and logs a NoVideoAdTrue event; OK closes it.
		Assert.Equal("Video not loaded", popup.transform.Find("LevelSelMsg1").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { "NoVideoAdTrue" }, FlurryManager.Events);
		Scene.Press("LevelSelOkBttn");
		Assert.False(popup.activeSelf);

		UnityAdsHost.Ready.Add("rewardedVideo");
		Scene.Press("FreeCoins");
		Assert.Equal(new[] { "rewardedVideo" }, UnityAdsHost.Shown);
		Assert.Equal(0, Scene.Diamonds);
		UnityAdsHost.Finish(ShowResult.Finished);
		// The 50 diamonds arrive only when the video reports Finished, not when it starts showing.
		Assert.Equal(50, Scene.Diamonds);
	}

	[Fact] // B9
	public void AdsArePreloadedAtLaunchAndTheBannerShows()
	{
		Scene.Reset();
		AdMobHost.Fill();
		Scene.Menu();
		// At launch the menu requests a banner, two interstitials and a rewarded video from AdMob,
		// one interstitial from InMobi and one from the third interstitial host, and shows the
		// banner.
		Assert.Equal(new[] { "Banner:ADMOB_BANNER_ANDROID_UNIT_ID", "Interstitial:ADMOB_SPLASH_ANDROID_UNIT_ID",
			"Interstitial:" + AdMobInterstitial, "RewardedVideo:ADMOB_REWARDED_VIDEO_ANDROID_UNIT_ID" }, AdMobHost.Requests);
		Assert.Equal(new[] { "INMOBI_INTERSTITIAL_PLACEMENT_ID" }, InMobiHost.Requests);
		Assert.Equal(new[] { "loadInterstitial" }, TappxManagerUnity.Calls);
		Assert.True(AdMobHost.Banners[0].IsShowing);
		Assert.Null(GameObject.Find("PrivadorInit")); // done once the menu is up

		var go = new GameObject("BannerAds");
		go.SetActive(false);
		var banner = go.AddComponent<PrivadorBannerAds>();
		banner.m_android_BannerAdUnitId = "LEVEL_BANNER";
		go.SetActive(true);
		// Switching the object on builds the banner at the standard size and the top-left
		// position; Show and Hide toggle it, and switching the object off hides it.
		Assert.Equal(AdSize.Banner, banner.m_bannerView.Size); // a phone's screen
		Assert.Equal(AdPosition.TopLeft, banner.m_bannerView.Position);
		banner.ShowBanner();
		Assert.True(banner.m_bannerView.IsShowing);
		banner.HideBanner();
		Assert.False(banner.m_bannerView.IsShowing);
		banner.ShowBanner();
		Assert.True(banner.m_bannerView.IsShowing);
		go.SetActive(false);
		Assert.False(banner.m_bannerView.IsShowing);

		// On the editor platform no banner view is created, so show and hide run without one.
		Application.platform = RuntimePlatform.WindowsEditor;	// no banner off a phone or tablet: show and hide do nothing
		var editor = new GameObject("EditorBanner").AddComponent<PrivadorBannerAds>();
		editor.ShowBanner();
		editor.HideBanner();
		Assert.Null(editor.m_bannerView);
	}

	[Fact] // B1, B2
	public void BackKeyLeavesCreditsForOptionsAndHelpForTheMenuAndYesQuitsAtOnceWithNoAd()
	{
		Scene.Reset();
		var menu = Scene.Menu();
		Scene.Press("OptnBttn");
		Scene.Press("CreditsBtn");
		Scene.Escape(); // credits sit inside the options: back returns there, not to the quit pop-up
		// Back from the credits returns to the options, back again leaves the options, and back
		// from help returns to the main screen, with no quit pop-up opening on the way.
		Assert.False(menu.m_Credits.activeSelf || menu.m_Back4.activeSelf || menu.m_QuitPopUp.activeSelf);
		Scene.Escape();
		Assert.False(menu.m_Options.activeSelf || menu.m_QuitPopUp.activeSelf);
		Scene.Press("HelpBttn");
		Assert.True(menu.m_helpObj.activeSelf);
		Scene.Escape();
		Assert.False(menu.m_helpObj.activeSelf || menu.m_QuitPopUp.activeSelf);
		Assert.True(menu.m_SELLEROMain.activeSelf);

		Scene.Escape();
		// With no interstitial loaded, Yes quits at once without showing an ad.
		Scene.Press("QuitYesBtn"); // no interstitial loaded: no waiting on one
		Assert.True(Application.QuitRequested);
	}

	[Fact] // B4
	public void LeftOfCharlieIsMohiniWhoseUnlockBackCancels()
	{
		Scene.Reset();
		Scene.Diamonds = 400;
		var menu = Scene.Menu();
		Scene.Press("CharacterBttn");
		var select = menu.m_CharObject.GetComponentInChildren<CharacterSelection>();
		Scene.Press("charLeft");
		// One step left of the first character is the last one in the carousel, priced at 400.
		Assert.Equal("Mohini", Scene.TextOf("CharName"));
		Assert.Equal("400", Scene.TextOf("CharPrice"));
		Scene.Press("CharUnlockBtn");
		Scene.Press("CharSelBackBttn");
		Assert.False(select.m_PopUp.activeSelf);
		// Cancelling the unlock pop-up leaves the 400 diamonds untouched and Char5 at 0.
		Assert.Equal(400, Scene.Diamonds);
		Assert.Equal(0, PlayerPrefs.GetInt("Char5"));
	}

	[Fact] // B5
	public void ALevelTooDearShowsNoOkAndBackLeavesItLockedAndTheDiamondsUntouched()
	{
		Scene.Reset();
		Scene.Diamonds = 200;
		Scene.Menu();
		Scene.Press("SinglePlayer_Button");
		// Two swipes forward reach level 3, priced at 250.
		for (int i = 0; i < 2; i++) { MenuScene.Swipe(new Vector2(600, 200), new Vector2(200, 200)); Host.Run(1.5f); }
		Assert.Equal("250", Scene.TextOf("LvlPrice"));
		Scene.Press("BuyLvlBtn");
		Assert.Equal("Not enough Diamonds!", Scene.TextOf("LevelSelMsg1"));
		// With 200 diamonds the pop-up has no OK button, and back leaves level 3 locked, its lock
		// and buy button in place, and the diamonds unchanged.
		Assert.Null(GameObject.Find("LevelSelOkBttn"));
		Scene.Press("LevelSelBackBttn");
		Assert.Null(GameObject.Find("LevelSelMsg1"));
		Assert.Equal(200, Scene.Diamonds);
		Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
		Assert.NotNull(GameObject.Find("Lock3"));
		Assert.NotNull(GameObject.Find("BuyLvlBtn"));
	}

	[Fact] // B8
	public void WithNoUnityVideoAdMobsRewardedVideoPaysOnceItEnds()
	{
		Scene.Reset();
		AdMobHost.Fill("ADMOB_REWARDED_VIDEO_ANDROID_UNIT_ID");
		Scene.Menu();
		Scene.Press("FreeCoins");
		// With no Unity video ready, the AdMob rewarded video is shown instead and pays 50 when it
		// finishes.
		Assert.Equal(new[] { "RewardedVideo:ADMOB_REWARDED_VIDEO_ANDROID_UNIT_ID" }, AdMobHost.Shown);
		Assert.Equal(0, Scene.Diamonds);
		AdMobHost.FinishVideo();
		Assert.Equal(50, Scene.Diamonds);
		// No "video not loaded" pop-up appears, and a second video pays again: 100 in all.
		Assert.Null(GameObject.Find("LevelSelPopUp(Clone)"));
		Scene.Press("FreeCoins");								// the next video pays too
		AdMobHost.FinishVideo();
		Assert.Equal(100, Scene.Diamonds);
	}

	[Fact] // B7
	public void ACharacterUpgradeNeedsTheCharacterAndIsBoughtOnlyOnce()
	{
		Scene.Reset();
		Scene.Diamonds = 200;
		Scene.Menu();
		Scene.Press("DiamondsBttn");
		Scene.Press("UtilitiesTab");
		// Dragging the list upward for 2.5 s scrolls it far enough to reach the sixth utility, the
		// upgrade.
		Vector2 from = new Vector2(100, 100), to = new Vector2(100, 300); // drag the list up to Tammy's upgrade
		Host.SetTouches(new Touch(from, TouchPhase.Began)); Host.MouseDown(from); Host.Step();
		Host.MouseMove(to); Host.Run(2.5f);
		Host.SetTouches(new Touch(to, TouchPhase.Ended)); Host.MouseUp(to); Host.Step();
		Scene.Press("UtilityBG6");
		Scene.Press("BuyBttn6");
		// Without the character the upgrade is refused and no diamonds are spent.
		Assert.StartsWith("You do not have this character", Scene.TextOf("StorePopUpText"));
		Scene.Press("StoreBackBttn");
		Assert.Equal(200, Scene.Diamonds);

		PlayerPrefs.SetInt("Char1", 1); // Tammy is unlocked
		Scene.Press("BuyBttn6");
		Assert.Equal("TTBought", PlayerPrefs.GetString("TerrificTammy"));
		// Once the character is owned, the upgrade is saved as a string and costs 80 (200 to 120);
		// a second buy is refused and the diamonds stay at 120.
		Assert.Equal(120, Scene.Diamonds);
		Scene.Press("BuyBttn6");
		Assert.Equal("You already have this", Scene.TextOf("StorePopUpText"));
		Assert.Equal(120, Scene.Diamonds);
	}
}
