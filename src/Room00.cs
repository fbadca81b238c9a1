/*
 * Extends the game manager for one room. After base initialisation it fetches a background object
 * tagged "テスト" and waits one second. If that object's save data still marks it as rendered, its
 * position tween plays; when the tween ends, the object is saved as hidden and card 4 of the UI
 * manager is set. Test resets that object's save data.
 */
using System.Collections;
using EscapeSystem;
using EscapeSystem.ObjReference;
using GameExtention;
using UI;
using UnityEngine;

/// <summary>
///廃液室ゲーム管理クラス
///</summary>
public class Room00 : BaseGameManager
{
    #region member

    private IObjEvent test;

    TweenObj tweentest;

    #endregion

    #region private method

    /// <summary>
    ///ゲーム初期化
    ///</summary>
    protected override IEnumerator IInit()
    {
        // 初期設定を呼ばれるまで待つ
        yield return StartCoroutine(base.IInit());
        // Must follow base.IInit, which sets up GetBgObj.
        test = GetBgObj.GetBgObjEvent("01", "テスト");
        tweentest = new TweenObj(test);
        yield return CoroutineCommon.Wait(1f);
        // Once the object has been saved as not rendered, later loads skip the tween.
        if (test.GetSaveData.IsRenderer)
        {
            tweentest.Play(TweenObjExtention.TweenerType.Position, true);
            tweentest.SetFinishEvent(TweenObjExtention.TweenerType.Position, () =>
                {
                    test.GetSaveData.IsRenderer = false;
                    test.GetSaveData.Save();
                    GetUIManager.GetCard[4] = true;
                });
        }
    }

    /// <summary>
    /// Requires IInit to have run first, because test is null until then.
    /// </summary>
    public void Test()
    {
        test.GetSaveData.DataInit();
    }

    /// <summary>
    ///フェードイン終了
    ///</summary>
    protected override IEnumerator IFadeEnd()
    {
        // 初期フェードが呼ばれるまで待つ
        yield return StartCoroutine(base.IFadeEnd());
    }
    #endregion
}
