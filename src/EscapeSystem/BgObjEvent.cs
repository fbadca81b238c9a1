namespace EscapeSystem
{
	/// <summary>
	/// 背景のオブジェクト
	/// </summary>
	public class BgObjEvent : IObjEvent
	{
	}
}
