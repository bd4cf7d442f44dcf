/// <summary>
/// Holds one level's settings, pulling five integer columns from a row in field order: m_dwLevel,
/// m_dwWidth, m_dwInitCube, m_dwOnceAddCube, m_dwGate.
/// </summary>
public class LevelStaticInfo
{
	public int m_dwLevel;

	public int m_dwWidth;

	public int m_dwInitCube;

	public int m_dwOnceAddCube;

	public int m_dwGate;

	public LevelStaticInfo(DataRow data)
	{
		m_dwLevel = data.Pull(m_dwLevel);
		m_dwWidth = data.Pull(m_dwWidth);
		m_dwInitCube = data.Pull(m_dwInitCube);
		m_dwOnceAddCube = data.Pull(m_dwOnceAddCube);
		m_dwGate = data.Pull(m_dwGate);
	}
}
