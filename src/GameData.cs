/*
 * Holds static game settings and the top-five ranking. Rankings are stored through PlayerPrefsX
 * under fixed keys as three parallel arrays: names, cube counts and turn counts. AddHighSocre
 * keeps the static list sorted and saves it after every insert.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
	public static int selectLeve = 1;

	public static m_eGameMode m_gameMode = m_eGameMode.m_eAdvancedMode;

	public static readonly int COUNTDOWN_TIME = 60;

	public static readonly int[] m_arrdwProbability = new int[14]
	{
		1, 1, 2, 2, 2, 3, 3, 3, 3, 4,
		4, 4, 4, 5
	};

	public static readonly int[] m_arrdwProbabilityDir = new int[14]
	{
		1, 2, 2, 2, 2, 2, 2, 2, 2, 2,
		2, 2, 2, 2
	};

	public static List<RankingProperty> list = new List<RankingProperty>();

	/// <summary>
	/// Pairs the three saved arrays by index, so they must have equal length; returns null when
	/// nothing has been saved.
	/// </summary>
	public static List<RankingProperty> GetRanking()
	{
		if (PlayerPrefs.HasKey("Puzzle_Name"))
		{
			List<RankingProperty> list = new List<RankingProperty>();
			string[] names = PlayerPrefsX.GetStringArray("Puzzle_Name");
			int[] cubes = PlayerPrefsX.GetIntArray("Puzzle_Cube");
			int[] turns = PlayerPrefsX.GetIntArray("Puzzle_Ture");
			for (int i = 0; i < names.Length; i++)
			{
				RankingProperty item = new RankingProperty(names[i], cubes[i], turns[i]);
				list.Add(item);
			}
			return list;
		}
		return null;
	}

	public static void SaveRanking(List<RankingProperty> list)
	{
		string[] names = new string[list.Count];
		int[] cubes = new int[list.Count];
		int[] turns = new int[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			names[i] = list[i].m_strName;
			cubes[i] = list[i].m_dwCube;
			turns[i] = list[i].m_dwTure;
		}
		PlayerPrefsX.SetStringArray("Puzzle_Name", names);
		PlayerPrefsX.SetIntArray("Puzzle_Cube", cubes);
		PlayerPrefsX.SetIntArray("Puzzle_Ture", turns);
	}

	/// <summary>
	/// A null rank never qualifies. With fewer than five entries any rank qualifies; otherwise it
	/// must beat some entry by having more cubes, or equal cubes and fewer turns.
	/// </summary>
	public static bool IsNewHighSocre(RankingProperty rank)
	{
		if (rank != null)
		{
			if (list == null)
			{
				list = new List<RankingProperty>();
			}
			if (list.Count < 5)
			{
				return true;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (rank.m_dwCube > list[i].m_dwCube)
				{
					return true;
				}
				if (rank.m_dwCube == list[i].m_dwCube && rank.m_dwTure < list[i].m_dwTure)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static void AddHighSocre(RankingProperty rank)
	{
		if (rank == null)
		{
			return;
		}
		if (list == null)
		{
			list = new List<RankingProperty>();
		}
		if (list.Count < 5)
		{
			list.Add(rank);
		}
		else
		{
			// When the list is full, drops index 4, the last entry of the previous sort, before
			// appending.
			list.RemoveAt(4);
			list.Add(rank);
		}
		// Sorts by cubes descending, then turns ascending: (8 cubes, 5 turns) goes after (8, 3)
		// and before (6, 1).
		list.Sort((RankingProperty x, RankingProperty y) => (x.m_dwCube != y.m_dwCube) ? (-x.m_dwCube.CompareTo(y.m_dwCube)) : x.m_dwTure.CompareTo(y.m_dwTure));
		SaveRanking(list);
	}
}
