namespace UI
{
	/// <summary>
	/// UIマネージャーが初期化するUI
	/// </summary>
	public interface IUIObject
	{
		void Init(BaseGameManager manager);
	}
}
