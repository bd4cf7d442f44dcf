/// <summary>
/// The play mode; MainSceneCtrl casts its face index straight to it.
/// </summary>
public enum m_eGameMode
{
	m_eBeginnerMode = 0,
	m_eAdvancedMode = 1,
	m_eMasterMode = 2
}
