/*
 * Declares the single setup call a reference object takes, which receives the game manager.
 */
namespace EscapeSystem.ObjReferenceInterface
{
	/// <summary>
	/// 参照オブジェクトのインターフェース
	/// </summary>
	public interface IReference
	{
		void Init(BaseGameManager manager);
	}
}
