/*
 * Keeps a reference to the game manager passed to Init.
 */
using UnityEngine;

/// <summary>
/// 共通メソッドライブラリ
/// </summary>
public class CommonMethod : MonoBehaviour
{
	private BaseGameManager manager;

	public void Init(BaseGameManager _manager)
	{
		manager = _manager;
	}
}
