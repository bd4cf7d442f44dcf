using UnityEngine;

[System.Serializable]
public class RankingProperty
{
	/// <summary>
	/// Player name shown on the ranking row.
	/// </summary>
	public string m_strName;
	public int m_dwTure;
	public int m_dwCube;
	public RankingProperty()
	{
		
	}
	/// <summary>
	/// Note the argument order: cube count comes before the m_dwTure value.
	/// </summary>
	public RankingProperty(string _strName,int _dwCube,int _dwTure)
	{
		m_strName = _strName;
		m_dwTure = _dwTure;
		m_dwCube = _dwCube;
	}
}
