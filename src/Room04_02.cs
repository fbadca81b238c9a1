/*
 * Runs the plate number puzzle and the book view in room 4. IInit connects the PlateInput
 * component to PlateInputCheck. PlateInputCheck compares each key sequence with answers and, on a
 * match, starts IPlateOk, which saves the solved state and reveals the opened plate. "プレート入力完了" is
 * the shared state: IPlateOk sets it, IInit reads it to restore the solved hit area after a
 * reload, and OnCard02 requires it. The effect Animator reports its end through AddEventDelegate,
 * and that callback hides the effect again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using UnityEngine;

public class Room04_02 : Room04_QBase {
    private SaveDataToObj plateopen;
    private SaveDataToObj card02;
    private IObjEvent bg_bookopen;
    private IObjEvent bg_plateafter;
    private IObjEvent bg_plateeffect;
    private Animator plateeffect;

    /// <summary>
    /// This is the correct key order for the plate. The input is only judged once exactly this many
    /// keys have been entered.
    /// </summary>
    List<int> answers = new List<int>() { 1, 2, 3 };

    private void ReceiveTenkey() {
        // Room events are locked before the coroutine starts, so no tap can act during the 0.5 s
        // and 0.8 s waits in IPlateOk. IPlateOk unlocks them at the end.
        room04.EventLock(true);
        StartCoroutine(IPlateOk());
    }

    private IEnumerator IPlateOk() {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("プレート入力完了", true);
        // The effect is only switched on here. PlateEffectFinished switches it off when the
        // animation raises its event.
        bg_plateeffect.IsActive = true;
        plateopen.IsRenderer = true;
        plateopen.Save();
        bg_plateafter.IsActive = true;
        yield return CoroutineCommon.Wait(0.8f);
        room04.EventLock(false);
        room04.ItemCheck();
    }

    protected override IEnumerator IInit(Room04 _room04) {
        yield return base.IInit(_room04);
        PlateInput plate = room04.GetBgObj.GetBgObjEventComponent<PlateInput>("プレート", "プレートマネージャ");
        plate.Init(PlateInputCheck);
        BgObjEvent bg_plateopen = room04.GetBgObj.GetBgObjEvent("プレート", "プレート正解後");
        plateopen = bg_plateopen.GetSaveData;
        BgObjEvent bg_card02 = room04.GetBgObj.GetBgObjEvent("プレート", "カード02");
        card02 = bg_card02.GetSaveData;
        bg_bookopen = room04.GetBgObj.GetBgObjEvent("本", "本開き");
        bg_plateafter = room04.GetBgObj.GetBgObjEvent("プレート", "プレート正解後当たり");
        bg_plateeffect = room04.GetBgObj.GetBgObjEvent("プレート", "プレートエフェクト");
        plateeffect = room04.GetBgObj.GetBgObjEventComponent<Animator>("プレート", "プレートエフェクト");
        // The effect Animator's own AddEventDelegate carries the end-of-animation callback.
        plateeffect.GetComponent<AddEventDelegate>().AddEvent(() => {
            PlateEffectFinished();
        });
        //プレート入力完了していた場合
        if(SaveDataUtility.GetBool("プレート入力完了", false)) {
            bg_plateafter.IsActive = true;
        }
        yield return null;
    }

    private void PlateEffectFinished() {
        bg_plateeffect.IsActive = false;
    }

    /// <summary>
    /// This receives the list of keys pressed so far. Shorter lists are left to grow. At length
    /// three, [1,2,3] matches answers and triggers ReceiveTenkey, while [1,3,2] is cleared in
    /// place. The caller holds the same list, so it sees the reset and input starts over.
    /// </summary>
    private void PlateInputCheck(List<int> pushedkey) {
        //入力した数字と正解の数が一致したら
        if(pushedkey.Count == answers.Count) {
            //入力した数字が全て正解だったら
            if(pushedkey.ListEqual<int>(answers)) {
                ReceiveTenkey();
            } else {
                //入力に誤りがあれば入力リストを初期化
                pushedkey.Clear();
            }
        }
    }

    public void OnBook() {
        // The opened-book object is hidden and the stage switches to the book view. OnUpBook turns
        // the object back on.
        bg_bookopen.IsActive = false;
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "本");
    }

    public void OnUpBook() {
        bg_bookopen.IsActive = true;
    }

    public void OnCard02() {
        // The second card is gated on the solved plate. After that it follows the same steps as
        // the other cards: lock events, save the card image as taken, call room04.CardGet, and
        // record "カード02ゲット".
        if(SaveDataUtility.GetBool("プレート入力完了", false)) {
            room04.EventLock(true);
            card02.IsRenderer = true;
            card02.IsColl2D = false;
            card02.Save();
            room04.CardGet();
            SaveDataUtility.SetBool("カード02ゲット", true);
        }
    }

    private void GomadareFinished() {
        if(Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }

}
