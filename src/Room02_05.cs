/*
 * Runs the treasure box B puzzle and the carrot and rabbit steps. BoxBInput calls BtnCheck with
 * the digits entered. An exact match with 4, 1, 7, 0 locks input and runs IBoxBOpen, which saves
 * the solved flag, switches to the box stage, and shows the opening and its effect. Two animators
 * report their end through AddEventDelegate, and BoxBEffectEnd or ClearEffectFinished then hides
 * that effect. Using the carrot item saves a flag, and IRabbitMove then reveals the rabbits and
 * enables the text tap. IInit restores that tap from the flag. As in the clock room, a saved card
 * flag makes the next IInit jump to the box stage once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room02_05 : Room02_QBase {
    SaveDataToObj carrot;
    SaveDataToObj carrotafter;
    SaveDataToObj rabbit;
    SaveDataToObj lrabbit;
    SaveDataToObj card05;
    EscapeSystem.IObjEvent bg_woodoor;
    EscapeSystem.IObjEvent bg_texttap;
    EscapeSystem.IObjEvent bg_boxbopen;
    EscapeSystem.IObjEvent bg_boxbeffect;
    EscapeSystem.IObjEvent bg_reddooreffect;
    Animator boxbeffect;
    Animator reddooreffect;
    /// <summary>
    /// Only a list of exactly these four digits, in this order, opens the box.
    /// </summary>
    List<int> answers = new List<int>() { 4,1,7,0 };

    void ReceiveTenkey()
    {
        // Locks input before the delayed open; IBoxBOpen unlocks it after the effects start.
        room02.EventLock(true);
        StartCoroutine(IBoxBOpen());
    }

    IEnumerator IBoxBOpen() {
        yield return CoroutineCommon.Wait(0.3f);
        // Once saved, OnTreasureB shows the open box instead of the button panel.
        EscapeSystem.SaveDataUtility.SetBool("宝箱B入力完了", true);
        room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room02.GetBgObj.ActiveStage("背景", "宝箱B");
        yield return CoroutineCommon.Wait(0.5f);
        bg_boxbeffect.IsActive = true;
        bg_boxbopen.IsActive = true;
        room02.EventLock(false);
        room02.ItemCheck();
    }

    protected override IEnumerator IInit(Room02 _room02) {
        yield return base.IInit(_room02);
        // ●ゲームマネージャーにイベントを登録
        BoxBInput boxb = room02.GetBgObj.GetBgObjEventComponent<BoxBInput>("宝Bボタン", "宝箱Bマネージャ");
        boxb.Init(BtnCheck);
        // ●保存付イベントオブジェクトを登録
        EscapeSystem.BgObjEvent bg_carrot = room02.GetBgObj.GetBgObjEvent("大きい時木アップ", "人参取った後");
        carrot = bg_carrot.GetSaveData;
        EscapeSystem.BgObjEvent bg_carrotafter = room02.GetBgObj.GetBgObjEvent("人参", "人参使用");
        carrotafter = bg_carrotafter.GetSaveData;
        EscapeSystem.BgObjEvent bg_rabbit = room02.GetBgObj.GetBgObjEvent("人参", "うさぎ人参");
        rabbit = bg_rabbit.GetSaveData;
        EscapeSystem.BgObjEvent bg_lrabbit = room02.GetBgObj.GetBgObjEvent("左側", "人参装着後左側");
        lrabbit = bg_lrabbit.GetSaveData;
        EscapeSystem.BgObjEvent bg_card05 = room02.GetBgObj.GetBgObjEvent("宝箱B", "カード5枚目取った後");
        card05 = bg_card05.GetSaveData;
        // ●イベントオブジェクトの登録
        bg_woodoor = room02.GetBgObj.GetBgObjEvent("大きい時木アップ", "隠し扉");
        bg_texttap = room02.GetBgObj.GetBgObjEvent("人参", "文字タップ");
        bg_boxbopen = room02.GetBgObj.GetBgObjEvent("宝箱B", "宝箱B開");
        bg_boxbeffect = room02.GetBgObj.GetBgObjEvent("宝箱B", "宝箱Bエフェクト");
        bg_reddooreffect = room02.GetBgObj.GetBgObjEvent("赤色ドア", "赤色ドアエフェクト");
        boxbeffect = room02.GetBgObj.GetBgObjEventComponent<Animator>("宝箱B", "宝箱Bエフェクト");
        // The animation's end event calls BoxBEffectEnd, which hides the effect object.
        boxbeffect.GetComponent<AddEventDelegate>().AddEvent(BoxBEffectEnd);
        reddooreffect = room02.GetBgObj.GetBgObjEventComponent<Animator>("赤色ドア", "赤色ドアエフェクト");
        reddooreffect.GetComponent<AddEventDelegate>().AddEvent(ClearEffectFinished);
        // 人参使用後　文字タップ
        if (EscapeSystem.SaveDataUtility.GetBool("人参使用", false))
        {
            bg_texttap.IsColl = true;
        }
        // ●カード入手後処理
        if (EscapeSystem.SaveDataUtility.GetBool("カード05ゲット", false))
        {
            room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room02.GetBgObj.ActiveStage("背景", "宝箱B");
            EscapeSystem.SaveDataUtility.SetBool("状態変化", false);
            EscapeSystem.SaveDataUtility.SetBool("カード05ゲット", false);
            room02.ItemCheck();
        }
        yield return null;
    }

    void BtnCheck(List<int> pushedkey)
    {
        // Lists of the wrong length are ignored, so partial entries never reach the comparison.
        if (pushedkey.Count == answers.Count) {
            if (MyExtention.ListEqual(pushedkey, answers))
            {
                ReceiveTenkey();
            }
        }
    }

    void BoxBEffectEnd()
    {
        bg_boxbeffect.IsActive = false;
    }

    void ClearEffectFinished()
    {
        bg_reddooreffect.IsActive = false;
    }

    public void OnBoxB() {
        bg_boxbopen.IsActive = false;
    }

    public void OnWoodDoor() {
        // The hidden door appears only once its save flag is set; otherwise the tap does nothing.
        if (EscapeSystem.SaveDataUtility.GetBool("ボトルゲット", false)) {
            bg_woodoor.IsActive = true;
        }
    }

    public void OnCarrot()
    {
        // 人参を入手
        room02.GetItem.ItemGet("Item_Carrot", "アイテム人参",true);
        room02.GetUpScreen.Show("アイテム人参");
        carrot.IsRenderer = true;
        carrot.IsColl2D = false;
        carrot.Save();
        room02.ItemCheck();
    }

    public void OnSideWallCarrot()
    {
        // Does nothing unless the session records the carrot as held, so tapping the wall without
        // it has no effect.
        if (Session.GetBoolean("アイテム人参", false))
        {
            // アイテム欄の人参を消す
            GetItem.ItemUsed("アイテム人参");
            // 左横の人参使用中の人参を表示
            carrotafter.IsRenderer = true;
            carrotafter.IsColl2D = false;
            carrotafter.Save();
            EscapeSystem.SaveDataUtility.SetBool("人参使用", true);
            room02.EventLock(true);
            room02.ItemCheck();
            StartCoroutine(IRabbitMove());
        }
    }

    /// <summary>
    /// After 0.5 s, reveals and saves both rabbit objects and enables the text tap, then releases
    /// the lock set in OnSideWallCarrot.
    /// </summary>
    IEnumerator IRabbitMove() {
        yield return CoroutineCommon.Wait(0.5f);
        rabbit.IsRenderer = true;
        rabbit.Save();
        lrabbit.IsRenderer = true;
        lrabbit.Save();
        bg_texttap.IsColl = true;
        room02.EventLock(false);
        room02.ItemCheck();
    }

    // 宝箱Bをタップした場合
    public void OnTreasureB() {
        // Before the code is solved, this opens the button stage; after that, it only re-shows the
        // open box, which OnBoxB hides.
        if(!EscapeSystem.SaveDataUtility.GetBool("宝箱B入力完了", false))
        {
            room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room02.GetBgObj.ActiveStage("背景", "宝Bボタン");
        } else {
            bg_boxbopen.IsActive = true;
        }
    }

    // 赤い扉エフェクト
    public void RedDoorEffect() {
        bg_reddooreffect.IsActive = true;
    }

    /// <summary>
    /// Locks input, saves the card as taken, and sets the flag that the next IInit handles.
    /// </summary>
    public void OnCard05() {
        room02.EventLock(true);
        card05.IsRenderer = true;
        card05.IsColl2D = false;
        card05.Save();
        room02.CardGet();
        EscapeSystem.SaveDataUtility.SetBool("カード05ゲット", true);
        room02.ItemCheck();
    }

    void GomadareFinished() {
        if (AdInterstitial.Instance != null) {
            AdInterstitial.Instance.InterstitialShow();
        }
    }
}
