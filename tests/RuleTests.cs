/*
 * Drives the example's scenes through the Play base helpers (OpenGame, Run, Host, Screen, Printed)
 * and checks game state against the rules each test names, from cube turns and holes to
 * countdowns, leaderboard posts, unlocks, music, the start scene and the menu. Two static helpers
 * check cube grids: one projects a grid onto its face, the other tests that the cubes form one
 * connected piece. Static switches such as Leaderboards.s_failing and Application.s_reachability
 * are set before the call they must affect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Oculus.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on, through the example's scenes.
/// </summary>
public class RuleTests : Play
{
	/// <summary>
	/// ORs each column j over every layer i, so a face cell is set if any layer has a cube there;
	/// for example, grid[0,3] false and grid[2,3] true give face[3] true.
	/// </summary>
	static bool[] Silhouette(bool[,] grid)
	{
		bool[] face = new bool[grid.GetLength(1)];
		for (int j = 0; j < face.Length; j++)
		{
			for (int i = 0; i < grid.GetLength(0); i++)
			{
				face[j] |= grid[i, j];
			}
		}
		return face;
	}

	/// <summary>
	/// Whether every cube of the grid touches another by a face, so the cluster is one piece.
	/// </summary>
	static bool OnePiece(bool[,] grid, int n)
	{
		List<int[]> cells = new List<int[]>();
		for (int i = 0; i < n; i++)
		{
			for (int j = 0; j < n * n; j++)
			{
				if (grid[i, j])
				{
					// Splits the flat column index into row and column; with n = 7, j = 15 gives
					// row 2, column 1. The grid must be n by n*n.
					cells.Add(new[] { i, j / n, j % n });
				}
			}
		}
		// Throws when the grid has no cubes, because cells[0] does not exist. The HashSet compares
		// arrays by reference, which works because every entry comes from the same cells list.
		HashSet<int[]> reached = new HashSet<int[]> { cells[0] };
		for (bool grew = true; grew; )
		{
			// Each pass adds the cells at Manhattan distance 1 from a reached cell, meaning they
			// share a face. The loop ends after a pass that adds nothing.
			int[][] next = cells.Where(c => !reached.Contains(c) && reached.Any(r => Math.Abs(r[0] - c[0]) + Math.Abs(r[1] - c[1]) + Math.Abs(r[2] - c[2]) == 1)).ToArray();
			grew = next.Length > 0;
			reached.UnionWith(next);
		}
		return reached.Count == cells.Count;
	}

	[Fact]
	public void EachTurnLeavesTheCubesWhereTheTurnedGridPutsThemAndBeginnerCountsNone()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 3);
		foreach (string turn in new[] { "left", "right", "up", "down" })
		{
			// The expected grid must be computed before Run, because Turn works from the current
			// state.
			bool[,] expected = Turn(game, game.m_arrbShowCubes, turn);
			Run(turn);
			Assert.Equal(expected, game.m_arrbShowCubes);
			bool[,] seen = new bool[4, 16];
			foreach (Transform cube in Cubes())
			{
				Vector3 p = cube.position;
				// Maps a world position onto the 4-wide grid: z gives the layer, y the row and x
				// the column. For example, (-1.5, 0.5, 1.5) gives layer 0 and index 1*4+3 = 7.
				seen[(int)Math.Round(1.5f - p.z), (int)Math.Round(1.5f - p.y) * 4 + (int)Math.Round(1.5f - p.x)] = true;
			}
			Assert.Equal(game.m_arrbShowCubes, seen);
		}
		Assert.Equal(0, game.m_dwTurnNumber);
	}

	[Fact]
	public void TheHoleIsTheSilhouetteOfATurnOfTheClusterNotOfTheClusterAsItStands()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 5);
		bool[] door = game.m_CCreateDoorMesh.m_arrDoor;
		// The door must differ from the cluster's face as it stands, yet match the face of one
		// orientation.
		Assert.NotEqual(Silhouette(game.m_arrbShowCubes), door);
		Assert.Contains(Orientations(game), o => Silhouette(o.Value).SequenceEqual(door));
		// Keeps the last five screen lines in order. A cell is open unless it shows '#' or 'X'.
		string[] wall = Screen.Show().TrimEnd().Split('\n').Reverse().Take(5).Reverse().Select(l => l.Trim()).ToArray();
		for (int j = 0; j < door.Length; j++)
		{
			Assert.Equal(door[j], wall[j / 5][j % 5] != '#' && wall[j / 5][j % 5] != 'X');
		}
	}

	[Fact]
	public void NewCubesGoOnlyToEmptyCellsTouchingTheCluster()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 9);
		Assert.True(OnePiece(game.m_arrbShowCubes, 7));
		Run("left", "up");
		for (int added = 1; added <= 20; added++)
		{
			game.CreateCube();
			// Each CreateCube call must add exactly one cube to the grid.
			Assert.Equal(7 + added, game.m_arrbShowCubes.Cast<bool>().Count(b => b));
			Assert.True(OnePiece(game.m_arrbShowCubes, 7));
		}
	}

	[Fact]
	public void AtZeroTheCountdownShowsTheClusterAndSendsItAsItStands()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eAdvancedMode, 1);
		Run("look btn_display and hide", "start");
		// After 57 seconds the countdown reads 1 and the cluster is still hidden. Another 1.5
		// seconds takes it to zero.
		Host.Seconds(57);
		Assert.Equal(1, game.m_dwCountDown);
		Assert.Null(GameObject.Find("CubeParent"));
		Host.Seconds(1.5f);
		Assert.Equal("00", Screen.Digits(game.m_CMainUICtrl.m_mfCountdown));
		// A negative z shows the cluster was sent forward as it stood.
		Assert.True(GameObject.Find("CubeParent").transform.position.z < 0);
		Assert.True(Printed("[audio] Success") || Printed("[audio] Failed"));
	}

	[Fact]
	public void AMasterMissPostsTheScoreThatTheBoardRowShowsAsCubesAndTurns()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eMasterMode, 1);
		Run("left");
		Run(Turns(game, false));
		int cubes = game.m_dwCurrCubeNumber;
		int turns = game.m_dwTurnNumber;
		Run("look btn_ok", "start", "wait 3");
		Assert.Equal(Scenes.Show, Engine.SceneName);
		RankingSingle row = Find<MainSceneCtrl>().m_arrRankingSingles[0];
		Assert.Equal(Leaderboards.s_localUser, row.m_textName.text);
		// Turns are padded to four digits and cubes to three; for example, 12 turns read "0012".
		Assert.Equal(turns.ToString("0000"), Screen.Digits(row.m_arrTure));
		Assert.Equal(cubes.ToString("000"), Screen.Digits(row.m_arrCube));
	}

	[Fact]
	public void AFailedMasterPostShowsTheTipAndStays()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eMasterMode, 1);
		Leaderboards.s_failing = true;
		Send(game, false);
		Host.Seconds(3);
		Assert.Equal("scenes_master", Engine.SceneName);
		Assert.Equal("Failed to post high score,Please click 'Return'", Find<TipsSingle>().GetComponent<TextMesh>().text);
	}

	[Fact]
	public void WithoutANetworkAMasterMissGoesStraightToTheMenuAndPostsNothing()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eMasterMode, 1);
		// With no network, Send returns to the menu directly and the first row stays empty.
		UnityEngine.Application.s_reachability = NetworkReachability.NotReachable;
		Send(game, false);
		Assert.Equal(Scenes.Show, Engine.SceneName);
		Assert.False(Find<MainSceneCtrl>().m_arrRankingSingles[0].m_objData.activeSelf);
	}

	[Fact]
	public void PastLevel688ANewLocalHighScoreOpensTheKeyboard()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eMasterMode, 1);
		game.m_dwCurrLevel = 688;
		// A single pass moves level 688 to 689.
		Send(game, true);
		Assert.Equal(689, game.m_dwCurrLevel);
		Assert.True(Printed("[keyboard] the system keyboard opens"));
	}

	[Fact]
	public void ALevelUpSavesTheUnlockThatTheMenuThenShows()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 1);
		// Three passes at level 1 give level 2, gate 1 and four cubes, and save 2 under
		// BeginnerMode.
		for (int pass = 0; pass < 3; pass++)
		{
			Send(game, true);
		}
		Assert.Equal(2, game.m_dwCurrLevel);
		Assert.Equal(1, game.m_dwCurrGate);
		Assert.Equal(4, game.m_dwCurrCubeNumber);
		Assert.Equal(2, PlayerPrefs.GetInt("BeginnerMode"));
		Run("back");
		MainSceneCtrl menu = Find<MainSceneCtrl>();
		// Level index 1 shows as unlocked and index 2 as locked.
		Assert.Equal(menu.m_matLevel, menu.m_meshLevel[1].sharedMaterial);
		Assert.Equal(menu.m_matLevelLock, menu.m_meshLevel[2].sharedMaterial);
	}

	[Fact]
	public void PassingTheLastGateOfLevelNineReturnsToTheMenuWithoutSaving()
	{
		NewMainCtrl game = OpenGame(m_eGameMode.m_eBeginnerMode, 9);
		game.m_dwCurrGate = 7;
		Send(game, true);
		Assert.Equal(Scenes.Show, Engine.SceneName);
		Assert.False(PlayerPrefs.HasKey("BeginnerMode"));
	}

	[Fact]
	public void GameMusicMovesOnThroughTheFourTracksAndBackToTheFirst()
	{
		OpenGame(m_eGameMode.m_eBeginnerMode, 1);
		// 121 seconds covers four 30-second tracks and the start of a fifth, so five track lines
		// are expected. The track number is the last character of each line.
		Host.Seconds(4 * 30 + 1);
		string[] tracks = Engine.Lines.Where(l => l.StartsWith("[audio] game track")).Select(l => l.Substring(l.Length - 1)).ToArray();
		Assert.Equal(new[] { "1", "2", "3", "4", "1" }, tracks);
	}

	[Fact]
	public void WhenEntitledAnalyticsStartsAndStartSpaceAndBackWork()
	{
		Entitlements.GrantForTest();
		Open(Scenes.Start);
		Assert.True(Printed("[analytics] tracking starts, channel GearVR"));
		Assert.Null(Find<TipsSingle>());
		Run("back");
		Assert.Equal(1, CountPrinted("[headset] confirm quit?"));
		// Holding opens the global menu without asking to quit again.
		Run("hold");
		Assert.Equal(1, CountPrinted("[headset] global menu opens"));
		Assert.Equal(1, CountPrinted("[headset] confirm quit?"));
		Run("space");
		Assert.Equal(Scenes.Show, Engine.SceneName);
		Open(Scenes.Start);
		Run("start");
		Assert.Equal(Scenes.Show, Engine.SceneName);
	}

	[Fact]
	public void TheMenuIgnoresAPressDuringATurn()
	{
		Open(Scenes.Show);
		// The second press arrives while the first turn is still running, so only one Roll2
		// sounds.
		Host.Press("right");
		Host.Frames(5);
		Run("right");
		Assert.Equal((int)eSelectModeType.AdvancedMsg, Find<MainSceneCtrl>().m_dwCurrSelectMode);
		Assert.Equal(1, CountPrinted("[audio] Roll2"));
	}

	[Fact]
	public void TheMenuShowsATipAndBlankRowsWhenTheBoardFails()
	{
		// The entry is written before the board starts failing, so the rows stay blank even though
		// data exists.
		Leaderboards.WriteEntry("HighScore", 3999959, null, false);
		Leaderboards.s_failing = true;
		Open(Scenes.Show);
		Assert.Equal("Failed to access High Score", Find<TipsSingle>().GetComponent<TextMesh>().text);
		Assert.All(Find<MainSceneCtrl>().m_arrRankingSingles, r => Assert.False(r.m_objData.activeSelf));
	}
}
