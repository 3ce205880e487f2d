using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Area F: mini-games and tutorials.</summary>
public class MiniGameTests
{
	// the game logs errors of its own (no ad ready); exceptions are faults
	static void NoExceptions() { Assert.True(!Host.Errors.Any(e => e.StartsWith("Exception")), string.Join("\n", Host.Errors)); }

	// F6: the first commit's Tutorial.Start switches the tutorials off; with the manager switched
	// back on, the HUD lets through only the current step's buttons and the steps follow the taps.
	[Fact]
	public void GuidedTutorialStepsFollowTheHudTaps()
	{
		Scene.LoadLevel();
		var tut = Scene.GuidedTutorial();
		var text = tut.GetComponentInChildren<TextMesh>();
		var manager = SingleTon<TutorialManager>.Instance;
		var p = Scene.Active;
		Host.Step(2);
		Assert.False(manager.m_TutorialsEnabled);
		Assert.Equal("", text.text);
		Assert.Null(GameObject.Find("TutorialBG"));

		manager.m_TutorialsEnabled = true;
		Host.Step(2);
		Assert.Equal("Tap on the Left/Right arrow to navigate the character", text.text);
		Assert.NotNull(GameObject.Find("TutorialBG"));
		Scene.Touch("Attack");							// not this step's button
		Assert.Equal(Player_SELLERO_States.Idle, p.GetCurrentState());
		Scene.Touch("MoveLeft", 0.3f);
		Assert.NotEqual("Success!", text.text);
		Scene.Touch("MoveRight", 0.3f);
		Assert.Equal("Success!", text.text);

		Host.Run(3.1f);
		Assert.Equal("Swipe across in any direction to view the entire level", text.text);
		float x = p.transform.position.x;
		Scene.Touch("MoveLeft", 0.5f);					// no longer allowed
		Assert.Equal(x, p.transform.position.x);

		// a mini-game pauses the tutorial and gives it back as it was
		manager.PauseTutorials();
		Host.Step();
		Assert.Equal("", text.text);
		manager.UnPauseTutorials();
		Host.Step();
		Assert.StartsWith("Swipe across", text.text);

		// the level's "EnemyTutorial" trigger where the player stands: the combat step, which lets him move again
		Scene.Trigger("EnemyTutorial", p.transform.position, new Vector3(2, 4, 2)).AddComponent<TutorialActivatorTrigger>();
		Host.Step(2);
		Assert.StartsWith("The security guard is guarding the door.", text.text);
		Scene.Touch("MoveLeft", 0.5f);
		Assert.True(p.transform.position.x > x + 1f);
		NoExceptions();
	}

	// F7: a level's message trigger pops its message up (it slides in over the HUD, the game pauses),
	// OK slides it away, and once the player has left the trigger it does not show again.
	[Fact]
	public void PopUpMessageShowsPausesClosesOnOkAndItsTriggerShowsOnce()
	{
		Scene.LoadLevel();			// the objectives pop-up has come and gone
		var p = Scene.Active;
		Scene.Trigger("LockTutorial", new Vector3(0, 1, 1), new Vector3(1, 2, 2)).AddComponent<NonInteractiveTutorialTrigger>()
			.m_MessageToDisplay = "Hold the symbol to pick the lock";
		Host.Run(0.3f);				// the player stands in it: the box is sliding up from 30 below
		Assert.InRange(GameObject.Find("Tutorial_BG").transform.position.y, 971f, 999f);
		Assert.True(HUD3D._isGamePaused);
		Assert.Equal("Hold the symbol to\npick the lock", Scene.Text("TutorialTextMesh"));
		Assert.NotNull(GameObject.Find("BlackBG"));
		float x = p.transform.position.x;
		Host.Run(1f);
		Assert.Equal(1000f, GameObject.Find("Tutorial_BG").transform.position.y);
		Assert.Equal(x, p.transform.position.x);

		Scene.DismissObjectives();	// OK on the slid-in box, then the slide out
		Assert.False(HUD3D._isGamePaused);
		Assert.Null(GameObject.Find("Tutorial_BG"));
		Scene.Touch("MoveLeft", 1f);
		Scene.Touch("MoveRight", 1.5f);
		Assert.InRange(p.transform.position.x, -3f, -1f);
		Assert.False(HUD3D._isGamePaused);
		Assert.Null(GameObject.Find("Tutorial_BG"));
		NoExceptions();
	}

	static void StepUntil(System.Func<bool> seen)
	{
		for (int i = 0; i < 600 && !seen(); i++) Host.Step();
		Assert.True(seen());
	}

	// F3: each light stopped over its safe zone starts the next; three give the diamonds; a miss
	// releases the guards instead.
	[Fact]
	public void StopTheLightWinShowsDiamondsAndAMissReleasesTheGuards()
	{
		Scene.Reset();
		var game = Scene.StopTheLight();
		var tap = new Vector2(400, 240);
		Transform Light(int i) { return game.lights[i].transform; }
		float Off(int i) { return Light(i).position.x - GameObject.Find("SafeZone" + i).transform.position.x; }
		game.gameObject.SetActive(true);
		Host.Step();
		Assert.Null(GameObject.FindWithTag("HUD"));
		Assert.True(HUD3D._isGamePaused);

		for (int i = 0; i < 3; i++)
		{
			float x = Light(i).position.x;
			StepUntil(() => Light(i).position.x != x && Mathf.Abs(Off(i)) < 0.1f);
			Host.Tap(tap);
			x = Light(i).position.x;
			Host.Run(0.5f);
			Assert.Equal(x, Light(i).position.x);		// stopped where the tap caught it
		}
		Assert.Equal("You Won! Collect the Diamonds", game.m_3DText.GetComponent<TextMesh>().text);
		Assert.Equal("Green", game.accessLight.GetComponent<Renderer>().sharedMaterial.name);
		Host.Run(2f);
		Assert.False(game.gameObject.activeSelf);
		Assert.True(game.m_BonusLvlDiamonds.activeSelf);
		Assert.False(game.m_BonusLvlEnemies.activeSelf);
		Assert.NotNull(GameObject.FindWithTag("HUD"));
		Assert.False(HUD3D._isGamePaused);

		// played again: the first light tapped well off its zone
		game.gameObject.SetActive(true);
		StepUntil(() => Mathf.Abs(Off(0)) > 1f);
		Host.Tap(tap);
		Assert.Equal("Defete the gaurds to get out", game.m_3DText.GetComponent<TextMesh>().text);
		Host.Run(2f);
		Assert.True(game.m_BonusLvlEnemies.activeSelf);
		Assert.False(game.m_BonusLvlDiamonds.activeSelf);
		Assert.False(HUD3D._isGamePaused);
		NoExceptions();
	}

	// F2: the vault code is found the way a player does, from the colours of the attempts (green:
	// right place, blue: elsewhere in the code, red: not in it); five misses clear the board with the
	// same code kept; the right code ends the level.
	[Fact]
	public void VaultCodeFeedbackResetAndSuccessEndsTheLevel()
	{
		Scene.LoadLevel();
		var game = Scene.VaultBoard();
		game.gameObject.SetActive(true);
		Host.Step();
		Assert.Null(GameObject.FindWithTag("HUD"));
		var text = game.m_3DText.GetComponent<TextMesh>();
		var rows = new[] { game.attempt1, game.attempt2, game.attempt3, game.attempt4, game.attempt5 };
		Color Shown(int row, int i) { return rows[row][i].GetComponent<Renderer>().sharedMaterial.GetColor("_Emission"); }
		void Enter(int[] digits)
		{
			foreach (int d in digits) Scene.Click(d.ToString(), game.minigameCam);
			Scene.Click("Submit", game.minigameCam);
		}

		var code = new int[4];
		var found = new bool[4];
		var first = new Color[4];
		int tries = 0;
		bool won = false;
		for (int k = 0; found.Contains(false) || tries < 5; k++)	// at least five, to see the board cleared
		{
			// every slot meets every digit once over ten guesses
			int[] guess = Enumerable.Range(0, 4).Select(i => (i + k) % 10).ToArray();
			Enter(guess);
			int row = tries++ % 5;
			Assert.StartsWith("D" + guess[0] + " ", rows[row][0].GetComponent<Renderer>().sharedMaterial.name);
			for (int i = 0; i < 4; i++)
				if (Shown(row, i) == Color.green) { code[i] = guess[i]; found[i] = true; }
			if (k == 0) first = Enumerable.Range(0, 4).Select(i => Shown(0, i)).ToArray();
			if (Enumerable.Range(0, 4).All(i => Shown(row, i) == Color.green)) { won = true; break; }	// the code itself was guessed
			if (row == 4)
			{
				Assert.Equal("Access Denied.. Try Again", text.text);
				Host.Run(2f);
				Assert.False(game.m_3DText.activeSelf);
				Assert.Equal("Blank", rows[0][0].GetComponent<Renderer>().sharedMaterial.name);
				Assert.Equal(Color.clear, Shown(0, 0));
			}
		}
		for (int i = 0; i < 4; i++)
			Assert.Equal(i == code[i] ? Color.green : code.Contains(i) ? Color.blue : Color.red, first[i]);

		if (!won) Enter(code);
		Assert.Equal("Access Granted", text.text);
		Assert.Null(GameObject.Find("LevelComplete"));
		Host.Run(2f);
		Assert.False(game.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.False(HUD3D._isGamePaused);
		NoExceptions();
	}

	/// <summary>Watches the board blink `count` buttons (a highlight texture coming on) and waits for its turn to listen.</summary>
	static System.Collections.Generic.List<string> WatchPattern(int count)
	{
		var seen = new System.Collections.Generic.List<string>();
		string lit = null;
		for (int f = 0; f < 1000 && (seen.Count < count || lit != null); f++)
		{
			Host.Step();
			string was = lit;
			lit = Scene.SimonButtons.FirstOrDefault(b => GameObject.Find(b).GetComponent<Renderer>().material.mainTexture?.name.EndsWith("H") == true);
			if (lit != null && was == null) seen.Add(lit);
		}
		Host.Step();
		return seen;
	}

	// F1: the board blinks a pattern that grows by one each round; repeating it all wins the level,
	// a wrong tap offers Play Again.
	[Fact]
	public void SimonSaysPatternGrowsRightSequenceEndsTheLevelWrongTapOffersPlayAgain()
	{
		Scene.LoadLevel();
		var ss = Scene.SimonBoard(3);
		Host.Step();
		Assert.NotNull(GameObject.Find("SimonHelp"));
		var first = WatchPattern(1);
		Assert.Null(GameObject.Find("SimonHelp"));
		Assert.Single(first);
		Scene.Touch(GameObject.Find(Scene.SimonButtons.First(b => b != first[0])), 0f, ss.m_Cam);
		Assert.NotNull(GameObject.Find("PlayAgain"));

		Scene.Touch(GameObject.Find("PlayAgain"), 0f, ss.m_Cam);
		Assert.Null(GameObject.Find("PlayAgain"));
		Assert.NotNull(GameObject.Find("SimonHelp"));
		var pattern = new System.Collections.Generic.List<string>();
		for (int round = 1; round <= 3; round++)
		{
			var shown = WatchPattern(round);
			Assert.Equal(round, shown.Count);
			Assert.Equal(pattern, shown.Take(round - 1));		// the same pattern, one longer
			pattern = shown;
			Assert.Null(GameObject.Find("LevelComplete"));
			foreach (string b in shown) Scene.Touch(GameObject.Find(b), 0f, ss.m_Cam);
		}
		Assert.False(ss.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("LevelComplete"));
		NoExceptions();
	}

	// F4: running into the barrel rain pulls the camera back and drops barrels from above the view
	// around the player; three seconds after the last one the camera is given back.
	[Fact]
	public void BarrelRainFallsNearThePlayerThenReleasesTheCamera()
	{
		Scene.LoadLevel();
		var rain = Scene.BarrelRain(3, 3);
		var cam = Camera.main.transform;
		var p = Scene.Active.transform;
		Host.Run(2f);
		float camZ = cam.position.z;
		Scene.Touch("MoveLeft", 1f);
		Assert.True(rain.StartBarrelRain);

		Host.Run(1.7f);
		var barrels = Object.FindObjectsOfType<Barrel>();
		Assert.Equal(3, barrels.Length);
		Assert.All(barrels, b => Assert.InRange(b.transform.position.x, p.position.x - 2f, p.position.x + 2f));
		float topOfView = cam.position.y + (cam.position.z - 1) * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		var last = barrels.OrderBy(b => b.transform.position.y).Last().transform;
		Assert.True(last.position.y > topOfView);		// just dropped from above the view
		float y = last.position.y;
		Host.Step(5);
		Assert.True(last.position.y < y);
		Assert.True(cam.position.z > camZ + 3f);						// the combat offset pulls the camera back

		Host.Run(3.5f);
		Assert.False(rain.GetComponent<BoxCollider>().enabled);
		Host.Run(2f);
		Assert.InRange(cam.position.z, camZ - 0.5f, camZ + 0.5f);
		Assert.Empty(Object.FindObjectsOfType<Barrel>());
		NoExceptions();
	}

	// F5: walking into the range starts it (player idle, controls hidden, its message); the spawners
	// send a guard each, who runs to his cover point; taps shoot them; clearing the range saves the level's marker and ends it.
	[Fact]
	public void ShootingRangeStartsInItsTriggerTapsShootTheGuardsAndClearingEndsTheLevel()
	{
		var range = Scene.LoadShootingRange();
		var cam = Camera.main.transform;
		Assert.False(range.StartMiniGame);
		Scene.Touch("MoveLeft", 1f);
		Assert.True(range.StartMiniGame);
		Assert.Null(GameObject.Find("MoveLeft"));
		Assert.Equal(Player_SELLERO_States.Idle, Scene.Active.GetCurrentState());
		Assert.Equal("Tap on the enemies\nto shoot them", Scene.Text("TutorialTextMesh"));
		Scene.DismissObjectives();

		Vector3 held = cam.position;
		var seen = new System.Collections.Generic.List<EnemyAI>();
		for (int f = 0; f < 90; f++) { Host.Step(); Scene.NewEnemies(seen); }
		var guards = range.m_Enemies.ToArray();
		Assert.Equal(2, guards.Length);
		Assert.Equal(held, cam.position);
		Assert.All(Object.FindObjectsOfType<CoverPoint>(), c => Assert.Equal(CoverPoint.CurrentState.eCS_OCCUPIED, c.m_CurrentState));
		foreach (var g in guards)
		{
			Host.Tap(Camera.main.WorldToScreenPoint(g.transform.position + Vector3.up));
			Assert.Equal(50, g.Health);
			Assert.Null(GameObject.Find("LevelComplete"));
			Host.Tap(Camera.main.WorldToScreenPoint(g.transform.position + Vector3.up));
			Assert.True(g.IsDead());
		}
		Host.Step();
		Assert.Empty(range.m_Enemies);
		Assert.Equal("XmYfGh", SingleTon<SaveManager>.Instance.GetString("Bank1Tutorial"));
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.NotNull(GameObject.Find("MoveLeft"));
		Assert.Null(GameObject.Find("FirstPersonCamTrigger"));
		NoExceptions();
	}

	// the first spawner has sent its one guard while the second has one more to send: when a cover point frees up,
	// the second's guard comes after its own delay, its turn no longer handed away every other frame
	[Fact]
	public void AFinishedSpawnerLeavesTheOthersTheirTurns()
	{
		var range = Scene.LoadShootingRange();
		GameObject.Find("RangeSpawner1").GetComponent<MiniGameAISpawner>().m_Count = 2;
		Scene.Touch("MoveLeft", 1f);
		Scene.DismissObjectives();
		Host.Run(2f);
		var guard = range.m_Enemies[0];
		Host.Tap(Camera.main.WorldToScreenPoint(guard.transform.position + Vector3.up));
		Host.Tap(Camera.main.WorldToScreenPoint(guard.transform.position + Vector3.up));
		Assert.True(guard.IsDead());
		Host.Step();
		Assert.Single(range.m_Enemies);
		Host.Run(0.7f);										// the delay is 0.5 s
		Assert.Equal(2, range.m_Enemies.Count);
		NoExceptions();
	}

	// the vault's keypad: a digit already entered is skipped, Submit with a slot empty records nothing, a tapped slot
	// takes the next digit and Del blanks the slot under the cursor and steps back
	[Fact]
	public void VaultKeypadSkipsRepeatsIgnoresAnIncompleteSubmitAndEditsSlots()
	{
		Scene.LoadLevel();
		var game = Scene.VaultBoard();
		game.gameObject.SetActive(true);
		Host.Step();
		string Names(System.Collections.Generic.List<GameObject> row)
		{
			return string.Join(" ", row.Select(d => d.GetComponent<Renderer>().sharedMaterial?.name.Split(' ')[0] is string n && n.StartsWith("D") ? n : "_"));
		}
		void Tap(params string[] keys) { foreach (string k in keys) Scene.Click(k, game.minigameCam); }
		Tap("1", "1", "2", "3");
		Assert.Equal("D1 D2 D3 _", Names(game.digitalPanel));
		Tap("Submit");
		Assert.Equal("D1 D2 D3 _", Names(game.digitalPanel));
		Assert.Equal("_ _ _ _", Names(game.attempt1));
		Tap("Digit1", "4", "Del", "5");
		Assert.Equal("D5 _ D3 _", Names(game.digitalPanel));
		Tap("6", "7", "8", "Submit");
		Assert.Equal("_ _ _ _", Names(game.digitalPanel));
		Assert.Equal("D5 D6 D7 D8", Names(game.attempt1));
		NoExceptions();
	}

	// a replay of Bank01 once its range was cleared (its marker saved): the range starts without its message, the
	// level's message triggers stay off, and the guards still come
	[Fact]
	public void ReplayAfterTheRangeIsClearedSkipsItsMessages()
	{
		Scene.LoadShootingRange();
		SingleTon<SaveManager>.Instance.SetString("Bank1Tutorial", "XmYfGh");	// as the cleared range saved it
		Scene.Touch("Pause");
		Scene.Touch("RestartBtn");
		Scene.DismissObjectives();
		var range = Object.FindObjectOfType<ShootingRangeManager>();
		Scene.Trigger("LockTutorial", new Vector3(1.5f, 1, 1), new Vector3(1, 2, 2)).AddComponent<NonInteractiveTutorialTrigger>().m_MessageToDisplay = "Hold the symbol";
		Scene.Touch("MoveLeft", 1f);
		Assert.True(range.StartMiniGame);
		Assert.Null(GameObject.Find("Tutorial_BG"));
		Assert.False(HUD3D._isGamePaused);
		Host.Run(2f);
		Assert.Equal(2, range.m_Enemies.Count);
		NoExceptions();
	}

	// the Simon board takes no taps while its help shows or while it blinks the pattern; then the pattern wins
	[Fact]
	public void SimonSaysIgnoresTapsUntilThePatternIsShown()
	{
		Scene.LoadLevel();
		var ss = Scene.SimonBoard(1);
		Host.Step();
		void TapAll() { foreach (string b in Scene.SimonButtons) Scene.Touch(GameObject.Find(b), 0f, ss.m_Cam); }
		TapAll();
		Assert.Null(GameObject.Find("PlayAgain"));
		StepUntil(() => Scene.SimonButtons.Any(b => GameObject.Find(b).GetComponent<Renderer>().material.mainTexture?.name.EndsWith("H") == true));
		TapAll();											// while it blinks
		Assert.Null(GameObject.Find("PlayAgain"));
		var shown = WatchPattern(1);						// the blink ends
		Scene.Touch(GameObject.Find(shown[0]), 0f, ss.m_Cam);
		Assert.NotNull(GameObject.Find("LevelComplete"));
		NoExceptions();
	}
}
