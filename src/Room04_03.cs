/*
 * Runs the clock puzzle, the fishing-rod build, the pond fishing and the pickups beside the clock
 * in room 4. IInit must run first: it connects Room04Clock to ClockInputCheck, caches the save
 * handles and event objects, and restores the needle and hit-area state from "時計入力完了". A correct
 * clock entry plays IClockOk, which persists the solved images and opens the side door. Fishing is
 * a small state machine driven by OnPond, IFishRodMove and OnFishRod. It shares the Session flag
 * "時計引っかかってる" and the stored coroutine handle fishRodMove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using UnityEngine;

public class Room04_03 : Room04_QBase {
    private SaveDataToObj itemwire;
    private SaveDataToObj fishrod;
    private SaveDataToObj pondwatch;
    private SaveDataToObj clockafter;
    private SaveDataToObj itembar;
    private SaveDataToObj card03;
    private SaveDataToObj clockbase;
    private IObjEvent bg_rod;
    private IObjEvent bg_clocksidedoor;
    private IObjEvent bg_clockcol;
    private IObjEvent bg_needlebefore;
    private IObjEvent bg_needleafter;
    private IObjEvent bg_clocksideeffect;
    private Animator clocksideeffect;
    /// <summary>
    /// This holds the running IFishRodMove so that OnFishRod can cancel it. It is null when no cast
    /// is pending.
    /// </summary>
    private Coroutine fishRodMove;

    /// <summary>
    /// This is the clock answer. ClockInputCheck compares three keys in order, so 6,1,2 succeeds
    /// and 1,2,6 does not.
    /// </summary>
    List<int> answers = new List<int>() { 6, 1, 2 };

    private void ReceiveTenkey() {
        room04.EventLock(true);
        StartCoroutine(IClockOk());
    }

    /// <summary>
    /// The solve sequence runs while events are locked. After 0.5 s the flag is saved and the view
    /// moves to the clock side. After 0.3 s more, the effect, the door and the tap area appear, the
    /// solved images are persisted, and the needles swap. After 0.8 s more, the view returns to the
    /// clock buttons and input is unlocked.
    /// </summary>
    private IEnumerator IClockOk() {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("時計入力完了", true);
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "時計横");
        yield return CoroutineCommon.Wait(0.3f);
        bg_clocksideeffect.IsActive = true;
        bg_clocksidedoor.IsActive = true;
        bg_clockcol.IsActive = true;
        //クロック正解画像
        clockafter.IsRenderer = true;
        clockafter.Save();
        //クロック画像
        clockbase.IsRenderer = true;
        clockbase.Save();
        //クロック針前
        bg_needlebefore.IsActive = false;
        //クロック針正解後
        bg_needleafter.IsActive = true;
        yield return CoroutineCommon.Wait(0.8f);
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "時計ボタン");
        room04.EventLock(false);
        room04.ItemCheck();
    }

    protected override IEnumerator IInit(Room04 _room04) {
        yield return base.IInit(_room04);
        Room04Clock clock = room04.GetBgObj.GetBgObjEventComponent<Room04Clock>("時計ボタン", "時計マネージャ");
        clock.Init(ClockInputCheck);
        BgObjEvent bg_itemwire = room04.GetBgObj.GetBgObjEvent("ベース", "ツタ取った後02ベース");
        itemwire = bg_itemwire.GetSaveData;
        BgObjEvent bg_fishrod = room04.GetBgObj.GetBgObjEvent("池", "釣り竿01");
        fishrod = bg_fishrod.GetSaveData;
        BgObjEvent bg_pondwatch = room04.GetBgObj.GetBgObjEvent("池", "懐中時計取った後");
        pondwatch = bg_pondwatch.GetSaveData;
        BgObjEvent bg_clockafter = room04.GetBgObj.GetBgObjEvent("時計ベンチ", "時計正解後ベンチ");
        clockafter = bg_clockafter.GetSaveData;
        BgObjEvent bg_itembar = room04.GetBgObj.GetBgObjEvent("時計横", "バール取った後");
        itembar = bg_itembar.GetSaveData;
        BgObjEvent bg_card03 = room04.GetBgObj.GetBgObjEvent("時計横", "カード03取った後");
        card03 = bg_card03.GetSaveData;
        BgObjEvent bg_clockbase = room04.GetBgObj.GetBgObjEvent("ベース", "時計正解後ベース");
        clockbase = bg_clockbase.GetSaveData;
        bg_rod = room04.GetBgObj.GetBgObjEvent("池", "釣り竿02");
        bg_clocksidedoor = room04.GetBgObj.GetBgObjEvent("時計横", "時計横開け");
        bg_clockcol = room04.GetBgObj.GetBgObjEvent("時計ボタン", "時計正解後タップ");
        bg_needlebefore = room04.GetBgObj.GetBgObjEvent("時計ボタン", "時計針前");
        bg_needleafter = room04.GetBgObj.GetBgObjEvent("時計ボタン", "時計針正解後");
        //時計横エフェクト
        bg_clocksideeffect = room04.GetBgObj.GetBgObjEvent("時計横", "時計横エフェクト");
        clocksideeffect = room04.GetBgObj.GetBgObjEventComponent<Animator>("時計横", "時計横エフェクト");
        // When the side-effect animation raises its event, ClockeffectFinished hides the effect
        // again.
        clocksideeffect.GetComponent<AddEventDelegate>().AddEvent(() => {
            ClockeffectFinished();
        });
        // This restores the puzzle after a reload. Once solved, the tap area and the after-needles
        // show. Otherwise only the before-needles show.
        if(SaveDataUtility.GetBool("時計入力完了", false)) {
            bg_clockcol.IsActive = true;
            bg_needlebefore.IsActive = false;
            bg_needleafter.IsActive = true;
        } else {
            bg_needlebefore.IsActive = true;
            bg_needleafter.IsActive = false;
        }
        yield return null;
    }

    private void ClockeffectFinished() {
        bg_clocksideeffect.IsActive = false;
    }

    /// <summary>
    /// The check waits until three keys are in. A wrong triple is cleared in place so that entry
    /// restarts from empty.
    /// </summary>
    private void ClockInputCheck(List<int> pushedkey) {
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

    public void OnClock() {
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "時計ボタン");
    }

    public void OnClockSide() {
        room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room04.GetBgObj.ActiveStage("背景", "時計横");
    }

    public void OnUpClock() {
        // SelectShow runs before Show for the watch close-up.
        room04.GetUpScreen.SelectShow("アイテム懐中時計アップ");
        room04.GetUpScreen.Show("アイテム懐中時計アップ");
    }

    public void OnWire() {
        // The wire can only be taken after Room04_01 has set "ワイヤー切った".
        if(SaveDataUtility.GetBool("ワイヤー切った", false)) {
            GetItem.ItemGet("St4_Wire", "アイテムワイヤー", true);
            room04.GetUpScreen.Show("アイテムワイヤー");
            itemwire.IsRenderer = true;
            itemwire.IsColl2D = false;
            itemwire.Save();
        }
    }

    public void OnUPClockSide() {
        // The side door opens only after the clock is solved. ClockSideBack closes it.
        if(SaveDataUtility.GetBool("時計入力完了", false)) {
            bg_clocksidedoor.IsActive = true;
        }
    }

    public void ClockSideBack() {
        bg_clocksidedoor.IsActive = false;
    }

    public void OnWireUp() {
        // OnWireUp and OnStickHookUp together let the rod be built in either order. The tapped
        // piece requires the other piece in Session. Both pieces are consumed and "アイテム釣竿" is
        // granted.
        if(Session.GetBoolean("アイテムステッキホック", false)) {
            GetItem.ItemUsed("アイテムステッキホック");
            GetItem.ItemUsed("アイテムワイヤー");
            GetItem.ItemGet("St4_Itam_Up_FishingRod", "アイテム釣竿", true);
            room04.GetUpScreen.SelectShow("アイテム釣竿");
            room04.GetUpScreen.Show("アイテム釣竿");
        }
    }

    public void OnStickHookUp() {
        if(Session.GetBoolean("アイテムワイヤー", false)) {
            GetItem.ItemUsed("アイテムステッキホック");
            GetItem.ItemUsed("アイテムワイヤー");
            GetItem.ItemGet("St4_Itam_Up_FishingRod", "アイテム釣竿", true);
            room04.GetUpScreen.SelectShow("アイテム釣竿");
            room04.GetUpScreen.Show("アイテム釣竿");
        }
    }

    public void OnBar() {
        GetItem.ItemGet("Item_Bar", "アイテムバール", true);
        room04.GetUpScreen.Show("アイテムバール");
        itembar.IsRenderer = true;
        itembar.IsColl2D = false;
        itembar.Save();
    }

    /// <summary>
    /// There are three states. If the watch is already taken, nothing happens. If the rod is not
    /// yet placed, a held rod is consumed, its pond image is saved, and "釣竿セット" is recorded.
    /// Otherwise the rod is cast: a sound plays, the rod object appears, and IFishRodMove starts,
    /// with its handle kept for OnFishRod.
    /// </summary>
    public void OnPond() {
        if(!SaveDataUtility.GetBool("懐中時計ゲット", false)) {
            if(!SaveDataUtility.GetBool("釣竿セット", false)) {
                if(Session.GetBoolean("アイテム釣竿", false)) {
                    GetItem.ItemUsed("アイテム釣竿");
                    fishrod.IsRenderer = true;
                    fishrod.Save();
                    SaveDataUtility.SetBool("釣竿セット", true);
                }
            } else {
                AudioController.Play("Fishing");
                //Move開始まで待機
                bg_rod.IsActive = true;
                fishRodMove = StartCoroutine(IFishRodMove());
            }
        }
    }

    /// <summary>
    /// After one second the rod plays "move" and the Session flag marks the watch as hooked. A reel
    /// before that second has passed finds the flag unset.
    /// </summary>
    private IEnumerator IFishRodMove() {
        yield return CoroutineCommon.Wait(1f);
        bg_rod.GetObjComponent<Animator>().Play("move");
        Session.SetBoolean("時計引っかかってる", true);
    }

    /// <summary>
    /// Reeling always plays the sound, resets the rod to "wait", hides it, and cancels any pending
    /// IFishRodMove. For example, a tap 0.6 s after casting stops the coroutine before it sets the
    /// flag, so the collider is restored and the player can cast again. A tap after 1 s finds the
    /// flag set and starts IWatchGet.
    /// </summary>
    public void OnFishRod() {
        AudioController.Play("Fishing");
        bg_rod.IsColl = false;
        bg_rod.GetObjComponent<Animator>().Play("wait");
        bg_rod.IsActive = false;
        //Moveのコルーチンを止める
        if(fishRodMove != null) {
            StopCoroutine(fishRodMove);
            fishRodMove = null;
        }
        if(!Session.GetBoolean("時計引っかかってる", false)) {
            bg_rod.IsColl = true;
            Session.SetBoolean("時計引っかかってる", false);
        } else {
            StartCoroutine(IWatchGet());
        }
    }

    /// <summary>
    /// After 0.5 s the watch is granted, the rod image is saved hidden, and the pond image is saved
    /// shown. "懐中時計ゲット" makes every later OnPond do nothing.
    /// </summary>
    private IEnumerator IWatchGet() {
        yield return CoroutineCommon.Wait(0.5f);
        GetItem.ItemGet("St4_Itam_Up_PocketWatch", "アイテム懐中時計", true);
        room04.GetUpScreen.Show("アイテム懐中時計");
        bg_rod.IsActive = false;
        fishrod.IsRenderer = false;
        fishrod.Save();
        pondwatch.IsRenderer = true;
        pondwatch.Save();
        SaveDataUtility.SetBool("懐中時計ゲット", true);
    }

    public void OnCard03() {
        // This card has no gate inside this method. It locks events, saves the card image as
        // taken, calls CardGet, and records "カード03ゲット".
        room04.EventLock(true);
        card03.IsRenderer = true;
        card03.IsColl2D = false;
        card03.Save();
        room04.CardGet();
        SaveDataUtility.SetBool("カード03ゲット", true);
    }

    private void GomadareFinished() {
        if(Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }

}
