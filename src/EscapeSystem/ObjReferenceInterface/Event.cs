/*
 * Declares two parameterless delegate types, Show and Close, for reference-object events.
 */
namespace EscapeSystem.ObjReferenceInterface
{
	/// <summary>
	/// 参照オブジェクトのイベントの型
	/// </summary>
	public static class Event
	{
		public delegate void Show();

		public delegate void Close();
	}
}
