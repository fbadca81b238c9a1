using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// ガウスぼかし (カメラのイメージエフェクト)
	/// Turned on and off by the cameras; nothing is rendered by this host, so it only holds its
	/// enabled state.
	/// </summary>
	public class Gauss : MonoBehaviour
	{
	}
}
