/*
 * Checks the parts that run on plain data: the level lookup, the tab-separated DataTable and
 * DataRow readers, the five-entry local high-score list in GameData, and the PlayerPrefsX and
 * PlayerPrefsExtend savers. Each test writes through static state such as PlayerPrefs and GameData
 * and reads it back, so the tests depend on starting from an empty store. The ranking test asserts
 * exactly that before it adds anything.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no scene: the level table, the local high scores and the saved values.
/// </summary>
public class DataTests : Play
{
	[Fact]
	public void LevelTableGivesEachLevelItsRow()
	{
		LevelStaticInfo level = CoreStaticDataManager.instance.GetLevelStaticInfoByLevel(7);
		// The five fields come back in this order for level 7. There is no row for level 10, which
		// gives null.
		Assert.Equal(new[] { 7, 6, 6, 2, 6 }, new[] { level.m_dwLevel, level.m_dwWidth, level.m_dwInitCube, level.m_dwOnceAddCube, level.m_dwGate });
		Assert.Null(CoreStaticDataManager.instance.GetLevelStaticInfoByLevel(10));
	}

	[Fact]
	public void DataTableSkipsCommentAndBlankLinesAndTrimsEachRow()
	{
		// The header, the blank lines, the line holding only "\r", "//note" and "  //indented" are
		// all dropped. So comments are recognised after leading spaces are trimmed, and both
		// "\r\n" and "\n" end a line.
		DataTable table = new DataTable("//Level\tWidth\r\n1\t3\r\n\n//note\n\r\n  //indented\r\n2\t4\n");
		Assert.Equal(2, table.Count);
		Assert.Equal(new[] { "1", "3" }, table[0]);
		Assert.Equal(new[] { "2", "4" }, table[1]);
	}

	[Fact]
	public void DataRowPullsTypedFieldsInColumnOrder()
	{
		// Each Pull reads the next column, and the argument only chooses the type. "0" gives false
		// and "2" gives true, "4000000000" needs the uint overload, "Error" is parsed by name
		// through the Enum overload, and a Pull past the ninth column throws.
		DataRow row = new DataRow("7\t65535\t0\t2\t4000000000\t-3\t1.5\tError\tword");
		Assert.Equal((byte)7, row.Pull((byte)0));
		Assert.Equal((ushort)65535, row.Pull((ushort)0));
		Assert.False(row.Pull(true));
		Assert.True(row.Pull(false));
		Assert.Equal(4000000000u, row.Pull(0u));
		Assert.Equal(-3, row.Pull(0));
		Assert.Equal(1.5f, row.Pull(0f));
		Assert.Equal(eTipsType.Error, row.Pull((System.Enum)eTipsType.None));
		Assert.Equal("word", row.Pull());
		Assert.Throws<System.ArgumentOutOfRangeException>(() => row.Pull());
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		// Under a culture whose decimal sign is a comma, "1.5" still reads 1.5. The old culture is
		// restored in finally so later tests are not affected.
		System.Globalization.CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(1.5f, new DataRow("1.5").Pull(0f));
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AnyScoreQualifiesUnderFiveEntriesThenOnlyMoreCubesOrEqualCubesAndFewerTurns()
	{
		// Null never qualifies. With fewer than five entries anything does, even 0 cubes in 9999
		// turns.
		Assert.False(GameData.IsNewHighSocre(null));
		Assert.True(GameData.IsNewHighSocre(new RankingProperty("a", 0, 9999)));
		for (int i = 0; i < 5; i++)
		{
			GameData.AddHighSocre(new RankingProperty("p" + i, 10, 50));
		}
		// Against a full list of entries with 10 cubes and 50 turns: an equal score does not
		// qualify, fewer cubes never do, more cubes always do, and equal cubes qualify only with
		// fewer turns.
		Assert.False(GameData.IsNewHighSocre(new RankingProperty("b", 10, 50)));
		Assert.False(GameData.IsNewHighSocre(new RankingProperty("b", 9, 1)));
		Assert.True(GameData.IsNewHighSocre(new RankingProperty("b", 11, 999)));
		Assert.True(GameData.IsNewHighSocre(new RankingProperty("b", 10, 49)));
	}

	[Fact]
	public void HighScoresStaySortedAtMostFiveAndAreReadBackByGetRanking()
	{
		Assert.Null(GameData.GetRanking());
		GameData.AddHighSocre(new RankingProperty("a", 5, 10));
		GameData.AddHighSocre(new RankingProperty("b", 9, 30));
		GameData.AddHighSocre(new RankingProperty("c", 9, 20));
		GameData.AddHighSocre(new RankingProperty("d", 7, 7));
		GameData.AddHighSocre(new RankingProperty("e", 5, 5));
		GameData.AddHighSocre(new RankingProperty("f", 8, 1));
		// Order is cubes descending, then turns ascending. Of the six entries, "a" (5 cubes, 10
		// turns) is dropped because "e" has 5 cubes in only 5 turns.
		List<RankingProperty> saved = GameData.GetRanking();
		Assert.Equal(new[] { "c", "b", "f", "d", "e" }, saved.Select(r => r.m_strName));
		Assert.Equal(new[] { 9, 9, 8, 7, 5 }, saved.Select(r => r.m_dwCube));
		Assert.Equal(new[] { 20, 30, 1, 7, 5 }, saved.Select(r => r.m_dwTure));
	}

	[Fact]
	public void J17_ArraysAndVectorsAreSavedAndReadBack()
	{
		Assert.True(PlayerPrefsX.SetBoolArray("bools", true, false));
		Assert.True(PlayerPrefsX.SetIntArray("ints", 3, -1));
		Assert.True(PlayerPrefsX.SetFloatArray("floats", 1.5f, -2f));
		Assert.True(PlayerPrefsX.SetStringArray("strings", "x", "y z"));
		// A list saved with a separator char must be read back with the same char.
		Assert.True(PlayerPrefsX.SetStringArray("commas", ',', "x", "y"));
		Assert.True(PlayerPrefsX.SetVector3("vector", new Vector3(1, -2, 0.5f)));
		Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("bools"));
		Assert.Equal(new[] { 3, -1 }, PlayerPrefsX.GetIntArray("ints"));
		Assert.Equal(new[] { 1.5f, -2f }, PlayerPrefsX.GetFloatArray("floats"));
		Assert.Equal(new[] { "x", "y z" }, PlayerPrefsX.GetStringArray("strings"));
		Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("commas", ','));
		Assert.Equal(new Vector3(1, -2, 0.5f), PlayerPrefsX.GetVector3("vector"));
		// An empty array returns false and leaves no key behind.
		Assert.False(PlayerPrefsX.SetIntArray("empty"));
		Assert.False(PlayerPrefs.HasKey("empty"));
	}

	[Fact]
	public void MissingArraysAreEmptyZeroOrTheDefaultButAStoredOneWins()
	{
		Assert.Empty(PlayerPrefsX.GetBoolArray("none"));
		Assert.Empty(PlayerPrefsX.GetIntArray("none"));
		Assert.Empty(PlayerPrefsX.GetFloatArray("none"));
		Assert.Empty(PlayerPrefsX.GetStringArray("none"));
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("none"));
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("none", true, 2));
		Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsX.GetIntArray("none", 7, 3));
		Assert.Equal(new[] { 0.5f }, PlayerPrefsX.GetFloatArray("none", 0.5f, 1));
		Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("none", "-", 2));
		PlayerPrefsX.SetIntArray("one", 1);
		// A stored array wins over the default even when it is shorter: one value comes back, not
		// three sevens.
		Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("one", 7, 3));
	}

	public class Saved
	{
		public string m_strName;
		public int m_dwCount;
		public long m_lTotal;
		public float m_fRate;
	}

	[Fact]
	public void J18_AnObjectsFieldsAreSavedUnderNameDotFieldAndReadBack()
	{
		PlayerPrefsExtend.Save("player", new Saved { m_strName = "ann", m_dwCount = -4, m_lTotal = 1234567, m_fRate = 0.25f });
		// Each field is saved under "player." plus its name, and the long can be read as an int
		// key.
		Assert.Equal(1234567, PlayerPrefs.GetInt("player.m_lTotal"));
		Saved back = PlayerPrefsExtend.GetValue<Saved>("player");
		Assert.Equal("ann", back.m_strName);
		Assert.Equal(-4, back.m_dwCount);
		Assert.Equal(1234567L, back.m_lTotal);
		Assert.Equal(0.25f, back.m_fRate);
		PlayerPrefsExtend.Save("blank", new Saved { m_dwCount = 2 });
		// A null string field comes back as an empty string.
		Assert.Equal("", PlayerPrefsExtend.GetValue<Saved>("blank").m_strName);
		Assert.Equal(2, PlayerPrefs.GetInt("blank.m_dwCount"));
	}
}
