namespace TweenObjExtention
{
	/// <summary>
	/// Tweenの種類
	/// </summary>
	public enum TweenerType
	{
		Position,
	}
}
