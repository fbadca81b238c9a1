/*
 * Runs the trumpet puzzle, the nails on the hat, the pink door, and the bottle, pen and card
 * pickups in room 4. IInit connects the TenkeyFlag component to TrumpetInputCheck, caches the save
 * handles and event objects, and restores the solved tap area from "トランペット入力完了". A correct trumpet
 * entry runs ITrumpetOk, which persists the rabbit images. That same flag gates OnBottle. The two
 * nails share the save keys "左釘外した", "右釘外した" and "両釘外した". Whichever nail is pulled second consumes
 * the bar and unlocks the back of the hat for OnHat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room04_04 : Room04_QBase {
    private SaveDataToObj leftnail;
    private SaveDataToObj rightnail;
    private SaveDataToObj rabbit;
    private SaveDataToObj rabbitbase;
    private SaveDataToObj bottle;
    private SaveDataToObj bottlebase;
    private SaveDataToObj itempen;
    private SaveDataToObj card04;
    private SaveDataToObj nailafterbentch;

    private IObjEvent bg_hat;
    private IObjEvent bg_spinkdoor;
    private IObjEvent bg_trumpetcol;
    /// <summary>
    /// The five-key answer allows repeats. Order matters, so 2,2,0,1,2 succeeds and 2,0,2,1,2 does
    /// not.
    /// </summary>
    List<int> answers = new List<int>() { 2, 2, 0, 1, 2 };

    private void ReceiveTenkey() {
        // Events stay locked through the 0.5 s and 0.3 s waits of ITrumpetOk, which unlocks them
        // at the end.
        room04.EventLock(true);
        StartCoroutine(ITrumpetOk());
    }

    /// <summary>
    /// After 0.5 s the solved flag is saved, the view switches to the trumpet, and its hit area
    /// appears. After 0.3 s more, the rabbit and its base image are saved as shown.
    /// </summary>
    private IEnumerator ITrumpetOk() {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("トランペット入力完了", true);
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "トランペット");
        bg_trumpetcol.IsActive = true;
        yield return CoroutineCommon.Wait(0.3f);
        rabbit.IsRenderer = true;
        rabbit.Save();
        rabbitbase.IsRenderer = true;
        rabbitbase.Save();
        room04.EventLock(false);
        room04.ItemCheck();
    }

    protected override IEnumerator IInit(Room04 _room04) {
        yield return base.IInit(_room04);
        TenkeyFlag trumpet = room04.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("トランペットボタン", "トランペットマネージャ");
        trumpet.Init(TrumpetInputCheck);

        BgObjEvent bg_leftnail = room04.GetBgObj.GetBgObjEvent("帽子", "帽子釘左");
        leftnail = bg_leftnail.GetSaveData;
        BgObjEvent bg_rightnail = room04.GetBgObj.GetBgObjEvent("帽子", "帽子釘右");
        rightnail = bg_rightnail.GetSaveData;
        BgObjEvent bg_rabbit = room04.GetBgObj.GetBgObjEvent("トランペット", "トランペット正解後うさぎ");
        rabbit = bg_rabbit.GetSaveData;
        BgObjEvent bg_rabbitbase = room04.GetBgObj.GetBgObjEvent("ベース", "うさぎボトル01");
        rabbitbase = bg_rabbitbase.GetSaveData;

        BgObjEvent bg_bottle = room04.GetBgObj.GetBgObjEvent("トランペット", "ボトル取った後");
        bottle = bg_bottle.GetSaveData;
        BgObjEvent bg_bottlebase = room04.GetBgObj.GetBgObjEvent("ベース", "うさぎボトル02");
        bottlebase = bg_bottlebase.GetSaveData;
        BgObjEvent bg_itempen = room04.GetBgObj.GetBgObjEvent("小さい時インク", "ペン取得後");
        itempen = bg_itempen.GetSaveData;
        BgObjEvent bg_nailafterbentch = room04.GetBgObj.GetBgObjEvent("時計ベンチ", "釘取った後ベンチ");
        nailafterbentch = bg_nailafterbentch.GetSaveData;
        BgObjEvent bg_card04 = room04.GetBgObj.GetBgObjEvent("小さい時インク", "カード04取得後");
        card04 = bg_card04.GetSaveData;

        bg_hat = room04.GetBgObj.GetBgObjEvent("帽子", "帽子裏");
        bg_spinkdoor = room04.GetBgObj.GetBgObjEvent("小さい時インク", "桃色ドア");
        bg_trumpetcol = room04.GetBgObj.GetBgObjEvent("トランペットボタン", "トランペット正解後当たり");

        // A reload restores only the trumpet hit area. The rabbit images come back through their
        // own saved SaveDataToObj state.
        if(SaveDataUtility.GetBool("トランペット入力完了", false)) {
            bg_trumpetcol.IsActive = true;
        }
        yield return null;
    }

    /// <summary>
    /// This compares only once five keys are in. A wrong sequence is cleared in place, so the
    /// caller's list restarts empty.
    /// </summary>
    private void TrumpetInputCheck(List<int> pushedkey) {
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

    public void OnBench() {
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "帽子");
    }

    public void OnTrumpet() {
        // The trumpet manager is fetched again and flagInit is called on it before the trumpet
        // button view opens.
        TenkeyFlag trumpet = room04.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("トランペットボタン", "トランペットマネージャ");
        trumpet.flagInit();
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "トランペットボタン");
    }

    public void OnLeftNail() {
        // The bar is required. If the right nail is already out, the bar is consumed and "両釘外した"
        // is set. Otherwise only "左釘外した" is recorded. Either way the left nail image is saved as
        // taken.
        if(Session.GetBoolean("アイテムバール", false)) {
            AudioController.Play("Puil");
            if(SaveDataUtility.GetBool("右釘外した", false)) {
                GetItem.ItemUsed("アイテムバール");
                SaveDataUtility.SetBool("両釘外した", true);
            } else {
                SaveDataUtility.SetBool("左釘外した", true);
            }
            leftnail.IsRenderer = true;
            leftnail.IsColl2D = false;
            leftnail.Save();
        }
    }

    public void OnRightNail() {
        // This mirrors OnLeftNail. Left first sets "左釘外した", so a later right tap consumes the bar
        // and sets "両釘外した". This handler also saves the bench image that shows the pulled nail.
        if(Session.GetBoolean("アイテムバール", false)) {
            AudioController.Play("Puil");
            if(SaveDataUtility.GetBool("左釘外した", false)) {
                GetItem.ItemUsed("アイテムバール");
                SaveDataUtility.SetBool("両釘外した", true);
            } else {
                SaveDataUtility.SetBool("右釘外した", true);
            }
            rightnail.IsRenderer = true;
            rightnail.IsColl2D = false;
            rightnail.Save();
            nailafterbentch.IsRenderer = true;
            nailafterbentch.Save();
        }
    }

    //帽子裏
    public void OnHat() {
        // The back of the hat opens only after both nails are out. HatBack closes it.
        if(SaveDataUtility.GetBool("両釘外した", false)) {
            bg_hat.IsActive = true;
        }
    }

    public void HatBack() {
        bg_hat.IsActive = false;
    }

    //帽子アップ
    public void OnUpHat() {
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "帽子アップ");
    }

    public void OnPen() {
        GetItem.ItemGet("St4_Pen1", "アイテムペン01", true);
        room04.GetUpScreen.Show("アイテムペン01");
        itempen.IsRenderer = true;
        itempen.IsColl2D = false;
        itempen.Save();
    }

    public void OnPinkDoor() {
        bg_spinkdoor.IsActive = true;
    }

    public void PinkDoorBack() {
        bg_spinkdoor.IsActive = false;
    }

    public void OnBottle() {
        // The bottle becomes available only after the trumpet is solved. Its taken image and base
        // image are saved, and "ボトルゲット" is recorded.
        if(SaveDataUtility.GetBool("トランペット入力完了", false)) {
            GetItem.ItemGet("Item_Botle2", "アイテムボトル02", true);
            room04.GetUpScreen.Show("アイテムボトル02");
            bottle.IsRenderer = true;
            bottle.IsColl2D = false;
            bottle.Save();
            bottlebase.IsRenderer = true;
            bottlebase.Save();
            SaveDataUtility.SetBool("ボトルゲット", true);
        }
    }

    public void OnCard04() {
        // This card has no gate inside this method. It follows the same lock, save, CardGet and
        // "カード04ゲット" steps as the other cards.
        room04.EventLock(true);
        card04.IsRenderer = true;
        card04.IsColl2D = false;
        card04.Save();
        room04.CardGet();
        SaveDataUtility.SetBool("カード04ゲット", true);
    }

    private void GomadareFinished() {
        if(Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }
}
