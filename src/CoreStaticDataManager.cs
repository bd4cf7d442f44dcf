using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazy singleton over the static data tables; the level table is read once, on first access.
/// </summary>
public class CoreStaticDataManager
{
	private static CoreStaticDataManager m_instance = null;

	private Dictionary<int, LevelStaticInfo> m_dicLevelStaticInfo = new Dictionary<int, LevelStaticInfo>();

	public static CoreStaticDataManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new CoreStaticDataManager();
			}
			return m_instance;
		}
	}

	public CoreStaticDataManager()
	{
		DataTable table = new DataTable(Resources.Load<TextAsset>("LevelStaticInfo").text);
		for (int i = 0; i < table.Count; i++)
		{
			LevelStaticInfo info = new LevelStaticInfo(table[i]);
			m_dicLevelStaticInfo[info.m_dwLevel] = info;
		}
	}

	/// <summary>
	/// The row for that level, or null when the table has none.
	/// </summary>
	public LevelStaticInfo GetLevelStaticInfoByLevel(int level)
	{
		LevelStaticInfo info = null;
		m_dicLevelStaticInfo.TryGetValue(level, out info);
		return info;
	}
}
