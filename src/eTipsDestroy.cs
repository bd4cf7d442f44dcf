/// <summary>
/// Whether a tip fades and is removed (Destory) or stays (UDestory).
/// </summary>
public enum eTipsDestroy
{
	Destory,
	UDestory
}
