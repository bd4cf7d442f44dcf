/// <summary>
/// Tip kinds; J15 shows Warning tips yellow and Log tips white.
/// </summary>
public enum eTipsType
{
	None,
	Log,
	Warning,
	Error
}
