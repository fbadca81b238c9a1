/*
 * Deactivates its own game object in Awake, so the object is hidden as soon as it loads active.
 */
using UnityEngine;

/// <summary>
///ON/OFFの定義設定クラス
///</summary>
public class DefineEnable : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
