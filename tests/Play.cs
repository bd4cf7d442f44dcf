using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a machine that has just started, with the example's scenes and prefabs.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		GameData.list = new List<RankingProperty>();
		GameData.selectLeve = 1;
		GameData.m_gameMode = m_eGameMode.m_eAdvancedMode;
		Scenes.Register();
	}

	protected static void Open(string scene)
	{
		Engine.Open(scene);
		Host.Frames(1);
	}

	/// <summary>
	/// Opens a game scene as the menu leaves it: GameData holds the mode and level.
	/// </summary>
	protected static NewMainCtrl OpenGame(m_eGameMode mode, int level)
	{
		GameData.m_gameMode = mode;
		GameData.selectLeve = level;
		Open(mode == m_eGameMode.m_eBeginnerMode ? "scenes_beginner" : mode == m_eGameMode.m_eAdvancedMode ? "scenes_advanced" : "scenes_master");
		return Find<NewMainCtrl>();
	}

	protected static string Run(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands)
		{
			screen = Host.Run(command);
		}
		return screen;
	}

	protected static T Find<T>() where T : Component
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	protected static bool Printed(string line)
	{
		return Engine.Lines.Contains(line);
	}

	protected static int CountPrinted(string line)
	{
		return Engine.Lines.Count(l => l == line);
	}

	protected static Transform[] Cubes()
	{
		Transform parent = GameObject.Find("CubeParent").transform;
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
	}

	/// <summary>
	/// Whether no cube of the grid stands in a closed cell of the door.
	/// </summary>
	protected static bool Fits(bool[,] grid, bool[] door)
	{
		for (int j = 0; j < door.Length; j++)
		{
			for (int i = 0; i < grid.GetLength(0); i++)
			{
				if (!door[j] && grid[i, j])
				{
					return false;
				}
			}
		}
		return true;
	}

	protected static bool[,] Turn(NewMainCtrl game, bool[,] grid, string turn)
	{
		return turn == "left" ? game.ToLeft(grid) : turn == "right" ? game.ToRight(grid) : turn == "up" ? game.ToUp(grid) : game.ToDown(grid);
	}

	/// <summary>
	/// Every run of at most four turns, shortest first, with the grid it leaves the cluster in: that
	/// reaches all 24 orientations.
	/// </summary>
	protected static IEnumerable<KeyValuePair<string[], bool[,]>> Orientations(NewMainCtrl game)
	{
		string[] names = { "left", "right", "up", "down" };
		List<string[]> runs = new List<string[]> { new string[0] };
		for (int start = 0; start < runs.Count; start++)
		{
			string[] run = runs[start];
			yield return new KeyValuePair<string[], bool[,]>(run, run.Aggregate(game.m_arrbShowCubes, (g, t) => Turn(game, g, t)));
			if (run.Length < 4)
			{
				runs.AddRange(names.Select(n => run.Concat(new[] { n }).ToArray()));
			}
		}
	}

	/// <summary>
	/// The shortest run of turns after which the cluster fits the hole (or, with fit false, does
	/// not).
	/// </summary>
	protected static string[] Turns(NewMainCtrl game, bool fit)
	{
		return Orientations(game).First(o => Fits(o.Value, game.m_CCreateDoorMesh.m_arrDoor) == fit).Key;
	}

	/// <summary>
	/// Turns the cluster as Turns says, sends it at the wall and waits until it is back or the
	/// scene has changed.
	/// </summary>
	protected static void Send(NewMainCtrl game, bool fit)
	{
		Run(Turns(game, fit));
		Run("look btn_ok", "start", "wait 3");
	}
}
