/// <summary>
/// The menu's faces in turning order.
/// </summary>
public enum eSelectModeType
{
	BeginnerMsg = 0,
	AdvancedMsg = 1,
	MasterMsg = 2,
	Ranking = 3
}
