namespace EscapeSystem
{
	/// <summary>
	/// アップ画面のオブジェクト
	/// </summary>
	public class UpObjEvent : IObjEvent
	{
	}
}
