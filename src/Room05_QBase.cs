using System.Collections;
using UnityEngine;
using EscapeSystem;

/// <summary>
///  ルーム5にアタッチされる共通イベントを継承したクラス
/// </summary>
public class Room05_QBase : MonoBehaviour, IRoom05Extention
{
    // 保持
    protected Room05 room05;

    // アイテムマネージャーのプロパティ
    protected ItemManager GetItem
    {
        // Valid only after IInit has stored room05; before that it throws.
        get { return this.room05.GetItem; }
    }

    /// <summary>
    /// 公開メソッド
    /// 他クラスから呼ばれたIInitの実行を行う
    /// 落とせないコルーチンをここに渡す
    /// </summary>
    /// <param name="_room05"></param>
    /// <returns></returns>
    public Coroutine Init(Room05 _room05)
    {
        // Returns the Coroutine so the room can yield until setup finishes.
        return StartCoroutine(IInit(_room05));
    }

    /// <summary>
    /// テンプレート
    /// オーバーライドして中身をかく
    /// </summary>
    /// <param name="_room05"></param>
    /// <returns></returns>
    protected virtual IEnumerator IInit(Room05 _room05)
    {
        // Subclasses must call this base first so room05 is set before use.
        this.room05 = _room05;
        yield return null;
    }

}
