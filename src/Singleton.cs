using UnityEngine;

/// <summary>
/// シーン上の唯一のインスタンスを返す基底クラス
/// Instance is null while no instance exists; it never creates one.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
