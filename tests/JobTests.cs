/*
 * Drives the scenes end to end. A test opens a scene by name and feeds input words through Run and
 * Host, such as "left", "start", "back", "hold", "look <object name>", "stick left" or "wait 0.2".
 * It then checks controller fields, HUD digits read with Screen.Digits, and printed lines matched
 * by prefix such as "[audio]" or "[headset]". Game tests enter a level directly through OpenGame
 * with a mode and level number, and Send makes the current cluster pass or fail.
 */
using System.Linq;
using Example;
using Oculus.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test a job of shared/jobs.md, through the scenes the example builds.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// Headset lines are counted, not just looked for, so each check shows that a press produced
	/// exactly one line.
	/// </summary>
	const string GlobalMenu = "[headset] global menu opens";
	const string ConfirmQuit = "[headset] confirm quit?";

	static TextMesh Tip()
	{
		return Find<TipsSingle>().GetComponent<TextMesh>();
	}

	static void WriteScore(string user, int cubes, int turns)
	{
		Leaderboards.s_localUser = user;
		// Cubes and turns are packed into one score: more cubes always rank higher, and fewer
		// turns rank higher at equal cubes. bob (12, 7) gives 12999992, cy (3, 20) gives 3999979
		// and ann (3, 40) gives 3999959, the order J5 expects. The user is set first so the entry
		// carries that name.
		Leaderboards.WriteEntry("HighScore", cubes * 1000000L + 999999 - turns, null, false);
	}

	[Fact]
	public void J1_NotEntitledKeepsTheRedTipAndIgnoresInput()
	{
		Open(Scenes.Start);
		Run("start", "space", "back", "hold");
		Assert.Equal("You are NOT entitled to use this app", Tip().text);
		Assert.Equal(Color.red, Tip().color);
		Assert.Equal(Scenes.Start, Engine.SceneName);
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("[headset]") || l.StartsWith("[analytics]"));
	}

	[Fact]
	public void J2_TheMenuTurnsBetweenTheFourFacesBothWays()
	{
		Open(Scenes.Show);
		MainSceneCtrl menu = Find<MainSceneCtrl>();
		Run("left", "wait 0.2");
		Assert.Equal((int)eSelectModeType.Ranking, menu.m_dwCurrSelectMode);
		Assert.NotNull(GameObject.Find("Ranking list"));
		Assert.Null(GameObject.Find("level select"));
		Run("right");
		Assert.Equal((int)eSelectModeType.BeginnerMsg, menu.m_dwCurrSelectMode);
		Assert.NotNull(GameObject.Find("level select"));
		Assert.Null(GameObject.Find("Ranking list"));
		Run("right", "right");
		Assert.Equal((int)eSelectModeType.MasterMsg, menu.m_dwCurrSelectMode);
		Assert.True(menu.m_objMasterHelp.activeSelf);
		Assert.False(menu.m_objLevelHelp.activeSelf);
		// One Roll2 is played for each of the four turns: left, then three rights.
		Assert.Equal(4, CountPrinted("[audio] Roll2"));
		Assert.True(Printed("[animation] level select: level open"));
	}

	[Fact]
	public void J3_LevelsBelowTheSavedCountAreOpenAndTheRestLocked()
	{
		PlayerPrefs.SetInt("BeginnerMode", 3);
		Open(Scenes.Show);
		MainSceneCtrl menu = Find<MainSceneCtrl>();
		for (int i = 0; i < 9; i++)
		{
			// A saved BeginnerMode of 3 opens levels 1 to 3 with their colliders on, and locks 4
			// to 9 with their colliders off.
			Assert.Equal(i < 3 ? menu.m_matLevel : menu.m_matLevelLock, menu.m_meshLevel[i].sharedMaterial);
			Assert.Equal(i < 3, menu.m_meshLevel[i].GetComponent<BoxCollider>().enabled);
		}
		Run("right");
		// On the Advanced face, with nothing saved for it, only level 1 is open.
		Assert.Equal(menu.m_matLevel, menu.m_meshLevel[0].sharedMaterial);
		Assert.Equal(menu.m_matLevelLock, menu.m_meshLevel[1].sharedMaterial);
	}

	[Fact]
	public void J4_StartOnAnOpenLevelLoadsItInTheFacesModeAndOnALockedOneDoesNothing()
	{
		PlayerPrefs.SetInt("AdvancedMode", 2);
		Open(Scenes.Show);
		Run("right", "look level3", "start");
		Assert.Equal(Scenes.Show, Engine.SceneName);
		Run("look level2", "start");
		Assert.Equal("scenes_advanced", Engine.SceneName);
		Assert.Equal(2, GameData.selectLeve);
		Assert.Equal(m_eGameMode.m_eAdvancedMode, GameData.m_gameMode);
		// Both start presses click, including the one on locked level 3, though only the second
		// loads a scene.
		Assert.Equal(2, CountPrinted("[audio] Click"));
	}

	[Fact]
	public void J5_TheMenuShowsTheBoardTopFirstWithBlankRowsPastTheLast()
	{
		WriteScore("ann", 3, 40);
		WriteScore("bob", 12, 7);
		WriteScore("cy", 3, 20);
		Open(Scenes.Show);
		RankingSingle[] rows = Find<MainSceneCtrl>().m_arrRankingSingles;
		Assert.Equal(new[] { "bob", "cy", "ann" }, rows.Take(3).Select(r => r.m_textName.text));
		// Row 0 is bob with 7 turns and 12 cubes. Rows past the third entry hide their data and
		// show the vacancy object.
		Assert.Equal("0007", Screen.Digits(rows[0].m_arrTure));
		Assert.Equal("012", Screen.Digits(rows[0].m_arrCube));
		Assert.True(rows[2].m_objData.activeSelf);
		Assert.False(rows[3].m_objData.activeSelf);
		Assert.True(rows[4].m_objAwaitedVacancy.activeSelf);
	}

	[Fact]
	public void J6_BackInTheMenuAsksToQuitOrHeldOpensTheGlobalMenuAndOnPressBackQuits()
	{
		Open(Scenes.Show);
		Run("back");
		Assert.Equal(1, CountPrinted(ConfirmQuit));
		Run("hold");
		// Holding back opens the global menu without asking to quit again, while OnPressBack quits
		// at once.
		Assert.Equal(1, CountPrinted(GlobalMenu));
		Assert.Equal(1, CountPrinted(ConfirmQuit));
		Find<MainSceneCtrl>().OnPressBack();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J7_TheMenuPlaysItsTrackAndAGameItsFirstWithThePlayersKeptAcrossLoads()
	{
		Open(Scenes.Show);
		MusicContrl music = Find<MusicContrl>();
		Assert.Equal("[audio] menu track", Engine.Lines.Last());
		Run("look level1", "start");
		Assert.Equal("scenes_beginner", Engine.SceneName);
		// The music player is the same object after the load, and there is still only one sound
		// player.
		Assert.Same(music, Find<MusicContrl>());
		Assert.Single(Engine.Objects, go => go.GetComponent<AudioContrl>() != null);
		Assert.Equal("[audio] game track 1", Engine.Lines.Last(l => l.Contains("track")));
	}

	[Fact]
	public void J8_ALevelStartsFromItsRowWithTheClusterAtTheCentreAndItsHud()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 5);
		Assert.Equal(5, game.m_NumberCubeJuzzle);
		Assert.Equal(5, game.m_dwCurrCubeNumber);
		Assert.Equal(5, Cubes().Length);
		Assert.Equal(5, game.m_arrbShowCubes.Cast<bool>().Count(b => b));
		// Level 5 is a 5-wide grid with 5 cubes, and the cluster's centre cell [2, 12] is one of
		// them. Beginner shows level, gate and cubes, with time and turns hidden.
		Assert.True(game.m_arrbShowCubes[2, 12]);
		MainUICtrl ui = game.m_CMainUICtrl;
		Assert.Equal("005", Screen.Digits(ui.m_mfLevel));
		Assert.Equal("1/5", ui.m_mfGateNum.mesh.name + "/" + ui.m_mfGateMaxNum.mesh.name);
		Assert.Equal("005", Screen.Digits(ui.m_mfCubeNum));
		Assert.False(ui.m_objTime.activeSelf);
		Assert.False(ui.m_objTurn.activeSelf);
	}

	[Fact]
	public void J9_TheDpadTurnsTheClusterAndCountsTheTurnButNotAPressDuringIt()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eAdvancedMode, 1);
		bool[,] before = game.m_arrbShowCubes;
		Run("left");
		Assert.Equal(game.ToLeft(before), game.m_arrbShowCubes);
		Assert.Equal("0001", Screen.Digits(game.m_CMainUICtrl.m_mfAccuracyNum));
		Host.Press("up");
		// Up is pressed, and down only five frames later while up's turn is running. Down is
		// dropped, so the count is 2 (left and up), with one Roll1 each.
		Host.Frames(5);
		Run("down");
		Assert.Equal(2, game.m_dwTurnNumber);
		Assert.Equal(2, CountPrinted("[audio] Roll1"));
	}

	[Fact]
	public void J10_AFittingClusterPassesAndGrowsAndAClusterAgainstTheWallFails()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 1);
		Send(game, true);
		Assert.True(Printed("[audio] Success"));
		Assert.True(Printed("[effect] success effect"));
		Assert.Equal(2, game.m_dwCurrGate);
		// A pass moves to gate 2, sets the cube count to 4 and brings the cluster back to z 0. A
		// fail returns to the menu.
		Assert.Equal(4, game.m_dwCurrCubeNumber);
		Assert.Equal(0f, GameObject.Find("CubeParent").transform.position.z);
		Send(game, false);
		Assert.True(Printed("[audio] Failed"));
		Assert.True(Printed("[effect] failure effect"));
		Assert.Equal(Scenes.Show, Engine.SceneName);
	}

	[Fact]
	public void J11_TheHideButtonHidesAndShowsTheClusterButNotDuringAMove()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 1);
		Run("look btn_display and hide", "start");
		// While the cluster is hidden, no CubeParent exists and a turn plays no Roll1.
		Assert.Null(GameObject.Find("CubeParent"));
		Run("left");
		Assert.False(Printed("[audio] Roll1"));
		Run("start");
		Assert.NotNull(GameObject.Find("CubeParent"));
		Run("look btn_ok");
		// Start on btn_ok begins the move. Pressing hide ten frames into the move leaves the
		// cluster in place.
		Host.Press("start");
		Host.Frames(10);
		Host.Press("look btn_display and hide");
		Host.Press("start");
		Host.Frames(10);
		Assert.NotNull(GameObject.Find("CubeParent"));
	}

	[Fact]
	public void J12_AdvancedCountsDownEachSecondAndRestartsAtANewGate()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eAdvancedMode, 1);
		Host.Seconds(3);
		// Three seconds in, the two countdown slots read 57 of 60.
		Assert.Equal("57", Screen.Digits(game.m_CMainUICtrl.m_mfCountdown));
		Send(game, true);
		Assert.Equal(2, game.m_dwCurrGate);
		// The countdown restarts after the pass, and the range allows for time spent inside Send.
		Assert.InRange(game.m_dwCountDown, 58, 60);
		// Time runs out during the turn that changes whether the cluster fits: it is judged as
		// the turn leaves it.
		bool fit = Turns(game, true).Length > 0;
		// If some turns make the cluster fit, those turns are used and a pass is expected;
		// otherwise a failing sequence is used. All turns but the last are made before time runs
		// out, and the last one lands after the countdown has passed 1.
		string[] turns = Turns(game, fit);
		Run(turns.Take(turns.Length - 1).ToArray());
		while (game.m_dwCountDown > 1)
		{
			Host.Frames(1);
		}
		int successes = CountPrinted("[audio] Success");
		Host.Frames(55);
		Run(turns.Last(), "wait 3");
		Assert.Equal(fit, CountPrinted("[audio] Success") > successes);
		Assert.Equal(!fit, Printed("[audio] Failed"));
		Assert.Equal(fit ? "scenes_advanced" : "scenes_show", Engine.SceneName);
	}

	[Fact]
	public void J13_MasterStartsAtLevelOneOnANineWideGridAndEachPassIsALevelWithOneCubeMore()
	{
		Open(Scenes.Show);
		Run("right", "right", "start");
		Assert.Equal("scenes_master", Engine.SceneName);
		Assert.Equal(1, GameData.selectLeve);
		NewMainCtrl game = Find<NewMainCtrl>();
		Assert.Equal(9, game.m_NumberCubeJuzzle);
		// The Master face's start loads level 1 on a 9-wide grid with 3 cubes. A pass adds one
		// cube and one level, and the gate counter stays hidden.
		Assert.Equal(3, game.m_dwCurrCubeNumber);
		Send(game, true);
		Assert.Equal(4, game.m_dwCurrCubeNumber);
		Assert.Equal("002", Screen.Digits(game.m_CMainUICtrl.m_mfLevel));
		Assert.False(game.m_CMainUICtrl.m_objGate.activeSelf);
	}

	[Fact]
	public void J14_BackInAGameReturnsToTheMenuAndHeldOpensTheGlobalMenu()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 1);
		Run("hold");
		Assert.Equal(1, CountPrinted(GlobalMenu));
		Assert.Equal("scenes_beginner", Engine.SceneName);
		game.AA();
		Assert.Equal("[log] aaaaaaaaaaaaaaaa", Engine.Lines.Last());
		Run("back");
		Assert.Equal(Scenes.Show, Engine.SceneName);
		OpenGame(m_eGameMode.m_eBeginnerMode, 1).OnPressBack();
		Host.Frames(1);
		Assert.Equal(Scenes.Show, Engine.SceneName);
	}

	[Fact]
	public void J15_ATipFadesAndIsRemovedUnlessItIsMarkedToStay()
	{
		Open(Scenes.Show);
		TipsMessager.Instance.Show("fades", eTipsType.Warning);
		TipsMessager.Instance.Show("stays", eTipsType.Log, eTipsDestroy.UDestory);
		TextMesh[] tips = Engine.Objects.Where(go => go.GetComponent<TipsSingle>() != null).Select(go => go.GetComponent<TextMesh>()).ToArray();
		Assert.Equal(Color.yellow, tips[0].color);
		Assert.Equal(Color.white, tips[1].color);
		// The Warning tip starts at z -2, reaches y 0 by 0.3 s, then rises, loses alpha and is
		// gone two seconds later. The UDestory tip stays at full alpha.
		Assert.Equal(-2f, tips[0].transform.position.z, 3);
		Host.Seconds(0.3f);
		Assert.Equal(0f, tips[0].transform.position.y, 3);
		Host.Seconds(0.5f);
		Assert.True(tips[0].transform.position.y > 0);
		Assert.True(tips[0].color.a < 1);
		Host.Seconds(2);
		Assert.True(tips[0] == null);
		Assert.Equal("stays", Tip().text);
		Assert.Equal(1f, Tip().color.a);
	}

	[Fact]
	public void J16_ARankingRowShowsTheNameTurnsAndCubesOfALocalScore()
	{
		Open(Scenes.Show);
		RankingSingle row = Find<MainSceneCtrl>().m_arrRankingSingles[0];
		row.SetRankingSingle(new RankingProperty("ann", 12, 345));
		Assert.True(row.m_objData.activeSelf);
		Assert.False(row.m_objAwaitedVacancy.activeSelf);
		// 345 turns and 12 cubes read "0345" and "012". Turns beyond four digits show as "9999",
		// and null brings back the vacancy object.
		Assert.Equal("ann 0345 012", row.m_textName.text + " " + Screen.Digits(row.m_arrTure) + " " + Screen.Digits(row.m_arrCube));
		row.SetRankingSingle(new RankingProperty("bob", 5, 12345));
		Assert.Equal("9999", Screen.Digits(row.m_arrTure));
		row.SetRankingSingle((RankingProperty)null);
		Assert.True(row.m_objAwaitedVacancy.activeSelf);
	}

	[Fact]
	public void J19_TheDeviceMirrorsControllerOneAndTheControllerReadsIt()
	{
		Open(Scenes.TestScene);
		// A key value of 0 reads as pressed: ST and R2 are 0 and count as clicked, while A, left
		// unset, reads 1. A left stick y of -0.95 counts as up, not down.
		ControllerAndroid.keys[NibiruControllerManager.KEYCODE_BUTTON_START] = 0;
		ControllerAndroid.keys[NibiruControllerManager.KEYCODE_BUTTON_R2] = 0;
		ControllerAndroid.motion = new[] { 0.5f, -0.95f, 0.25f, 1f };
		ControllerAndroid.quat = new[] { 0.1f, 0.2f, 0.3f, 0.9f };
		ControllerAndroid.gesture = 3;
		ControllerAndroid.blink = 1;
		ControllerAndroid.brain = new[] { 10, 60, 40 };
		Host.Frames(1);
		NibiruDevice device = Find<NibiruDevice>();
		Assert.Equal(new[] { 0, 0, 1 }, new[] { device.ST, device.R2, device.A });
		Assert.Equal(new[] { 0.5f, -0.95f, 0.25f, 1f }, new[] { device.leftStickX, device.leftStickY, device.rightStickX, device.rightStickY });
		Assert.Equal(0.3f, device.q.z);
		Assert.Equal(new[] { 3, 1, 10, 60, 40 }, new[] { device.GestureCode, device.Blink, device.poorSignal, device.attention, device.mediation });
		NibiruController controller = NibiruController.Instance;
		Assert.True(controller.IsOnClickUp() && controller.IsOnClickR2() && controller.IsOnClickST() && controller.OnClickUpAndR2());
		Assert.False(controller.IsOnClickDown() || controller.IsOnClickLeft() || controller.IsOnClickRight() || controller.OnClickDownAndR2());
	}

	[Fact]
	public void J20_ThePrototypeGrowsAConnectedDoorBuildsItsCubesAndTheStickSlidesTheCamera()
	{
		Open(Scenes.Prototype);
		bool[] door = Find<MainCtrl>().m_arrbShowDoor;
		int open = door.Count(b => b);
		Assert.InRange(open, 5, 19);
		// All the open cells of the 5 x 5 door, between 5 and 19 of them, must be reachable from
		// cell 12, the centre.
		Assert.Equal(open, Connected(door, 5, 12));
		Assert.True(Cubes().Length >= open);
		Run("stick left");
		// Stick left moves the camera to x 3, and releasing it brings the camera back to 0. In the
		// test scene, stick right goes to x -3.
		Assert.Equal(3f, GameObject.Find("Main Camera").transform.position.x, 3);
		Run("stick off");
		Assert.Equal(0f, GameObject.Find("Main Camera").transform.position.x, 3);
		MainCtrl ctrl = Find<MainCtrl>();
		bool[,] cell = new bool[5, 25];
		cell[0, 7] = true;
		Assert.Equal(cell, ctrl.ToLeft(ctrl.ToRight(cell)));
		Assert.Equal(cell, ctrl.ToUp(ctrl.ToDown(cell)));
	}

	/// <summary>
	/// How many open cells of an n x n door are reached from start through open side neighbours.
	/// </summary>
	static int Connected(bool[] door, int n, int start)
	{
		// Flood fill from start. Up and down neighbours are pushed unchecked and thrown out by the
		// bounds test when popped, while left and right stay in the row through cell % n. With n =
		// 5, cell 12 pushes 7, 17, 11 and 13, and cell 10, in column 0, pushes no 9.
		bool[] seen = new bool[door.Length];
		System.Collections.Generic.Stack<int> todo = new System.Collections.Generic.Stack<int>(new[] { start });
		int count = 0;
		while (todo.Count > 0)
		{
			int cell = todo.Pop();
			if (cell < 0 || cell >= door.Length || seen[cell] || !door[cell])
			{
				continue;
			}
			seen[cell] = true;
			count++;
			todo.Push(cell - n);
			todo.Push(cell + n);
			if (cell % n > 0)
			{
				todo.Push(cell - 1);
			}
			if (cell % n < n - 1)
			{
				todo.Push(cell + 1);
			}
		}
		return count;
	}

	[Fact]
	public void J21_TheTestSceneSlidesTheCameraAndDrawsItsLabel()
	{
		Open(Scenes.TestScene);
		Run("stick right");
		Assert.Equal(-3f, GameObject.Find("Main Camera").transform.position.x, 3);
		Assert.Equal(new[] { "isCanRot   True" }, Engine.Labels);
	}
}
