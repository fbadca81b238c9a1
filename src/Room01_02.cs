/*
 * Runs two puzzles and the pickups of room 1's second stage. A five-digit white box keypad
 * (TenkeyCheck) and a five-flag pattern (FlagCheck) both lead to ReceiveTenkey. ReceiveTenkey
 * locks events and starts a coroutine that saves completion in SaveDataUtility, updates objects
 * and unlocks again. IInit fills every object field, so it must run before any handler, and it
 * also replays saved state. Pickups persist SaveDataToObj states and set shared flags such as
 * 茶色ドア内ゲット and カード02ゲット, which Room01_03 also reads or clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room01_02 : Room01_QBase
{
    /// <summary>
    /// Save-backed states of pickup spots; handlers change IsRenderer or IsColl2D and then call
    /// Save() to keep the change across reloads.
    /// </summary>
    SaveDataToObj whitebox, card02, opener, cdop;
    IObjEvent bg_pinkdoor, up_whitebox, up_whiteboxcol;
    IObjEvent bg_flagcol01, bg_flagcol02, bg_flagcol03, bg_flagcol04;
    IObjEvent bg_pinkeffect;
    Animator pinkeffect;

    public Room01_02()
    {
        // Accepted digits for the white box keypad; TenkeyCheck matches them in any order.
        List<int> A = new List<int>();
        A.Add(1);
        A.Add(3);
        A.Add(4);
        A.Add(5);
        A.Add(8);

        answers = A;

        // Flag pattern that FlagCheck compares as a whole list through MyExtention.ListEqual.
        List<int> tempflag = new List<int>();
        tempflag.Add(0);
        tempflag.Add(1);
        tempflag.Add(1);
        tempflag.Add(0);
        tempflag.Add(1);

        flagans = tempflag;
    }

    // 箱番号の返事
    void ReceiveTenkey(int i)
    {
        // 1 comes from the box keypad and 2 from the flag pattern; events are locked first so no
        // tap is handled while the coroutine runs, and each coroutine unlocks at its end. Any
        // other value does nothing.
        if (i == 1)
        {
            room01.EventLock(true);
            StartCoroutine(ITenkey01Comp());
        }
        else if (i == 2)
        {
            room01.EventLock(true);
            StartCoroutine(ITenkey02Comp());
        }
    }

    // テンキーボックス01終了
    IEnumerator ITenkey01Comp()
    {
        yield return CoroutineCommon.Wait(0.3f);
        // Once set, OnUpWhiteBox opens or closes the box instead of showing the keypad again.
        SaveDataUtility.SetBool("白い箱入力完了", true);

        room01.GetUpScreen.SelectShow("アイテムボックス");
        yield return CoroutineCommon.Wait(0.8f);
        up_whitebox.IsActive = !up_whitebox.IsActive;

        room01.EventLock(false);

        room01.ItemCheck();
    }

    //ルーム個別初期化
    protected override IEnumerator IInit(Room01 _room01)
    {
        // Base initialisation runs first, since every lookup below goes through room01.
        yield return base.IInit(_room01);

        TenkeyBox tenkey = room01.GetUpScreen.GetUpObjComponent<TenkeyBox>("箱ボタン");
        tenkey.Init(TenkeyCheck);

        BgObjEvent bg_whitebox = room01.GetBgObj.GetBgObjEvent("茶色ドア", "茶色ドア箱取った後");
        whitebox = bg_whitebox.GetSaveData;
        up_whitebox = room01.GetUpScreen.GetUpObjEvent("アイテムボックス", "白い箱開け");
        up_whiteboxcol = room01.GetUpScreen.GetUpObjEvent("アイテムボックス", "白い箱");

        bg_pinkdoor = room01.GetBgObj.GetBgObjEvent("桃色ドア", "桃色ドア開け");
        
        bg_flagcol01 = room01.GetBgObj.GetBgObjEvent("フラッグ", "ボタン00");
        bg_flagcol02 = room01.GetBgObj.GetBgObjEvent("フラッグ", "ボタン01");
        bg_flagcol03 = room01.GetBgObj.GetBgObjEvent("フラッグ", "ボタン02");
        bg_flagcol04 = room01.GetBgObj.GetBgObjEvent("フラッグ", "ボタン03");

        bg_pinkeffect = room01.GetBgObj.GetBgObjEvent("桃色ドア", "桃色ドアエフェクト");
        pinkeffect = room01.GetBgObj.GetBgObjEventComponent<Animator>("桃色ドア", "桃色ドアエフェクト");
        // The effect's AddEventDelegate calls PinkEffectFinished, which hides the effect object
        // that ITenkey02Comp shows.
        pinkeffect.GetComponent<AddEventDelegate>().AddEvent(PinkEffectFinished);

        TenkeyFlag flag = room01.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("フラッグ", "テンキーマネージャ");
        flag.Init(FlagCheck);

        BgObjEvent bg_card02 = room01.GetBgObj.GetBgObjEvent("桃色ドア内", "桃色ドア内カード取り");
        card02 = bg_card02.GetSaveData;
        BgObjEvent bg_opener = room01.GetBgObj.GetBgObjEvent("桃色ドア内", "桃色ドア内栓抜き取り");
        opener = bg_opener.GetSaveData;
        BgObjEvent bg_cdop = room01.GetBgObj.GetBgObjEvent("桃色ドア内", "桃色ドア内両方取り");
        cdop = bg_cdop.GetSaveData;

        UpObj up_itembox = room01.GetUpScreen.GetUpObj("アイテムボックス");
        // Each time the item box is shown, the white box starts out closed.
        up_itembox.AddShowEvent(() => 
        {
            up_whitebox.IsActive = false;
        });

        up_whiteboxcol.IsColl = true;

        // After a reload with the flag puzzle solved, the four flag buttons stay unclickable, as
        // ITenkey02Comp leaves them on success.
        if (SaveDataUtility.GetBool("旗入力完了"))
        {
            bg_flagcol01.IsColl = false;
            bg_flagcol02.IsColl = false;
            bg_flagcol03.IsColl = false;
            bg_flagcol04.IsColl = false;

        }

        if (SaveDataUtility.GetBool("茶色ドア内ゲット")) { up_whiteboxcol.IsColl = true; }
        
        // Set by OnCard02: on the next init the pink door interior is reopened with the door shown
        // open, and the flag is cleared so this replay happens once. OnKnife in Room01_03 also
        // clears it.
        if (SaveDataUtility.GetBool("カード02ゲット"))
        {
            room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room01.GetBgObj.ActiveStage("桃色ドア内", "桃色ドア内");
            bg_pinkdoor.IsActive = true;
            SaveDataUtility.SetBool("カード02ゲット", false);
        }

        yield return null;
    }
    // テンキーボックス02終了
    IEnumerator ITenkey02Comp()
    {
        yield return CoroutineCommon.Wait(0.3f);

        // Once saved, IInit keeps the flag buttons disabled and OnPinkOpen lets the player into
        // the pink door.
        SaveDataUtility.SetBool("旗入力完了", true);
        bg_flagcol01.IsColl = false;
        bg_flagcol02.IsColl = false;
        bg_flagcol03.IsColl = false;
        bg_flagcol04.IsColl = false;

        // Reveal order: OnPinkDoor, then 0.5 s later the effect and open door, then 0.8 s later
        // OnFlag and the unlock; about 1.6 s in all, counting the first 0.3 s wait.
        room01.OnPinkDoor();
        yield return CoroutineCommon.Wait(0.5f);
        bg_pinkeffect.IsActive = true;
        PinkDoorOpen();
        yield return CoroutineCommon.Wait(0.8f);
        room01.OnFlag();
        room01.EventLock(false);

        room01.ItemCheck();
    }

    void PinkEffectFinished()
    {
        bg_pinkeffect.IsActive = false;
    }

    void PinkDoorOpen()
    {
        bg_pinkdoor.IsActive = true;
    }

    /// <summary>
    /// Public hook that hides the open pink door again.
    /// </summary>
    public void OnPinkDoorQ02()
    {
        bg_pinkdoor.IsActive = false;
    }

    List<int> answers;
    List<int> flagans;

    /// <summary>
    /// Runs only once five keys are in. Each pushed key must equal some entry of answers, order
    /// ignored. For 5,1,8,3,4 every inner loop finds a match and ReceiveTenkey(1) runs. For
    /// 1,3,4,5,2 the last key matches nothing, so the box plays its miss and the list is cleared.
    /// </summary>
    void TenkeyCheck(List<int> pushedkey)
    {
        if (pushedkey.Count == answers.Count)
        {
            bool result = false;

            for (int i = 0; i < pushedkey.Count; i++)
            {
                for (int j = 0; j < answers.Count; j++)
                {
                    if (pushedkey[i] == answers[j])
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        // result only tracks whether the current key has matched; a match breaks
                        // out before a later entry can reset it.
                        result = false;
                    }
                }

                // One unmatched key ends the whole check with result false.
                if (!result) { break; }
            }

            if (result)
            {
                ReceiveTenkey(1);
            }
            else
            {
                TenkeyBox tenkey = room01.GetUpScreen.GetUpObjComponent<TenkeyBox>("箱ボタン");
                tenkey.BoxMiss();
                pushedkey.Clear();
            }
        }
    }

    /// <summary>
    /// Waits for five entries; a match hands over to ReceiveTenkey(2), a mismatch only clears the
    /// list, with no miss feedback.
    /// </summary>
    void FlagCheck(List<int> pushedkey)
    {
        if (pushedkey.Count == flagans.Count)
        {
            if (MyExtention.ListEqual(pushedkey, flagans))
            {
                ReceiveTenkey(2);
            }
            else
            {
                pushedkey.Clear();
            }
        }
    }

    public void OnFlagQ02()
    {
        // Looked up again rather than stored; this is the same TenkeyFlag that IInit registered
        // FlagCheck on.
        TenkeyFlag flag = room01.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("フラッグ", "テンキーマネージャ");
        flag.flagInit();
    }

    public void OnWhiteBox()
    {
        // Only works once card 0 is collected; the pickup also saves 茶色ドア内ゲット, which Room01_03's
        // OnGreenDoor requires before it opens the green door.
        if (room01.GetUIManager.GetCard[0])
        {
            GetItem.ItemGet("Item_Box01", "アイテムボックス");
            room01.GetUpScreen.Show("アイテムボックス");
            // Collider off and renderer on give the spot its taken look.
            whitebox.IsColl2D = false;
            whitebox.IsRenderer = true;
            whitebox.Save();

            SaveDataUtility.SetBool("カード01ゲット", false);
            SaveDataUtility.SetBool("茶色ドア内ゲット", true);

            room01.ItemCheck();
        }
    }
    IEnumerator IBoxGet()
    {
        yield return CoroutineCommon.Wait(0.2f);
        up_whiteboxcol.IsColl = true;
    }

    public void OnUpWhiteBox()
    {
        //入力完了してなければテンキーを表示
        if(!SaveDataUtility.GetBool("白い箱入力完了"))
        {
            room01.GetUpScreen.Show("箱ボタン");
        }
        else
        {
            // After the code is solved, each tap opens or closes the box.
            up_whitebox.IsActive = !up_whitebox.IsActive;
        }
    }

    public void OnCandy()
    {
        // The item box is used up and replaced by the candy.
        GetItem.ItemUsed("アイテムボックス");
        GetItem.ItemGet("Item_Candy01", "アイテムキャンディ");
        room01.GetUpScreen.SelectShow("アイテムキャンディ");
        room01.GetUpScreen.Show("アイテムキャンディ");
        room01.ItemCheck();
    }

    public void OnUpCandy()
    {
        // OnUpCandy and OnUpCandyStick switch between the candy's close-up view and its normal
        // view.
        room01.GetUpScreen.SelectShow("アイテムキャンディアップ");
        room01.GetUpScreen.Show("アイテムキャンディアップ");
    }
    public void OnUpCandyStick()
    {
        room01.GetUpScreen.SelectShow("アイテムキャンディ");
        room01.GetUpScreen.Show("アイテムキャンディ");
    }

    public void OnPinkOpen()
    {
        // Entry to the pink door interior stays blocked until the flag puzzle is saved as solved.
        if (SaveDataUtility.GetBool("旗入力完了"))
        {
            room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room01.GetBgObj.ActiveStage("桃色ドア内", "桃色ドア内");
        }
    }

    public void OnOpener()
    {
        GetItem.ItemGet("Item_Opener", "アイテム栓抜き");
        room01.GetUpScreen.Show("アイテム栓抜き");
        room01.ItemCheck();
        
        // Whichever of the opener and card 02 is taken second also marks cdop, the state with both
        // gone; card02 is checked here before opener is updated.
        if (card02.IsRenderer)
        {
            cdop.IsRenderer = true;
            cdop.Save();
        }

        opener.IsRenderer = true;
        opener.IsColl2D = false;
        opener.Save();
    }

    public void OnCard02()
    {
        if (opener.IsRenderer)
        {
            cdop.IsRenderer = true;
            cdop.Save();
        }

        room01.EventLock(true);
        card02.IsRenderer = true;
        card02.IsColl2D = false;
        card02.Save();

        room01.CardGet();
        // Read by IInit on the next initialisation to reopen the pink door interior.
        SaveDataUtility.SetBool("カード02ゲット", true);
    }

    void GomadareFinished()
    {
        // Shows the interstitial only when an AdInterstitial instance exists.
        if (AdInterstitial.Instance != null)
        {
            AdInterstitial.Instance.InterstitialShow();
        }
    }
}
