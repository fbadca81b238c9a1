/*
 * Runs the blue door stage of room 1, which has a normal view and a small view. A four-key code on
 * the small blue door (BtnCheck) leads to IBlueDoor, which saves 青色ドア入力完了 and opens the small
 * door. The blue key then unlocks the normal door in OnBlueDoor. Pickups (cookie, blue key, cup
 * card and card 04) are stored through SaveDataToObj and SaveDataUtility. IInit fills every object
 * field and replays the cookie and card 04 states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room01_04 : Room01_QBase
{
    SaveDataToObj cupcard, card04, sblueopen, cookie, bluekey, sbluekey;
    IObjEvent bg_blueopen, bg_bluedooropen, bg_sblueopen, up_cookiecol, bg_blueeffect;

    Animator blueeffect;

    public Room01_04()
    {
        // Code that BtnCheck compares through MyExtention.ListEqual.
        List<int> A = new List<int>();
        A.Add(0);
        A.Add(8);
        A.Add(2);
        A.Add(5);

        answers = A;
    }

    void ReceiveTenkey()
    {
        // Events stay locked until IBlueDoor finishes, about 0.8 s later (0.3 s plus 0.5 s).
        room01.EventLock(true);
        StartCoroutine(IBlueDoor());
    }
    IEnumerator IBlueDoor()
    {
        yield return CoroutineCommon.Wait(0.3f);
        // OnBlueDoor and OnSBlueDoor both branch on this flag.
        SaveDataUtility.SetBool("青色ドア入力完了", true);

        room01.OnS_BaseBlueDoor();
        yield return CoroutineCommon.Wait(0.5f);
        bg_sblueopen.IsActive = true;
        room01.EventLock(false);

        room01.ItemCheck();
    }

    //ルーム個別初期化
    protected override IEnumerator IInit(Room01 _room01)
    {

        yield return base.IInit(_room01);

        TenkeyBlueDoor bluebtn = room01.GetBgObj.GetBgObjEventComponent<TenkeyBlueDoor>("小さい時青いドアアップ", "青色ドアテンキーマネージャ"); ;
        bluebtn.Init(BtnCheck);

        BgObjEvent bg_cupcard = room01.GetBgObj.GetBgObjEvent("カップ", "カップカード取った後");
        cupcard = bg_cupcard.GetSaveData;
        BgObjEvent bg_card04 = room01.GetBgObj.GetBgObjEvent("小さい時カップ03", "小さい時カップカード取った後");
        card04 = bg_card04.GetSaveData;
        BgObjEvent bg_cookie = room01.GetBgObj.GetBgObjEvent("小さい時青いドア", "青ドアアイテム取った後");
        cookie = bg_cookie.GetSaveData;
        BgObjEvent bg_bluekey = room01.GetBgObj.GetBgObjEvent("青色ドア", "青色ドア鍵取った後");
        bluekey = bg_bluekey.GetSaveData;
        BgObjEvent bg_sbluekey = room01.GetBgObj.GetBgObjEvent("小さい時青いドア", "青ドア鍵取った後");
        sbluekey = bg_sbluekey.GetSaveData;

        bg_blueopen = room01.GetBgObj.GetBgObjEvent("青色ドア", "青色ドア蓋外れ");
        bg_bluedooropen = room01.GetBgObj.GetBgObjEvent("青色ドア", "青色ドア開け");
        bg_sblueopen = room01.GetBgObj.GetBgObjEvent("小さい時青いドア", "青ドア開け");
        up_cookiecol = room01.GetUpScreen.GetUpObjEvent("アイテムクッキー", "クッキー");
        bg_blueeffect = room01.GetBgObj.GetBgObjEvent("青色ドア", "青色ドアエフェクト");

        blueeffect = room01.GetBgObj.GetBgObjEventComponent<Animator>("青色ドア", "青色ドアエフェクト");
        blueeffect.GetComponent<AddEventDelegate>().AddEvent(BlueFinished);

        // Restores the cookie's up-screen collider once the cookie has been taken.
        if (SaveDataUtility.GetBool("クッキーゲット")) { up_cookiecol.IsColl = true; }
        
        // Set by OnCard04: on the next init OnS_Cup02 runs and the flag is cleared so this happens
        // once; 状態変化 is set and the cookie and bottle item states are updated through
        // ItemuseCheck.
        if (SaveDataUtility.GetBool("カード04ゲット"))
        {
            room01.OnS_Cup02();
            SaveDataUtility.SetBool("カード04ゲット", false);
            SaveDataUtility.SetBool("状態変化", true);
            GetItem.ItemuseCheck("アイテムクッキー", true);
            GetItem.ItemuseCheck("アイテムボトル", false);
        }

        yield return null;
    }

    void BlueFinished()
    {
        bg_blueeffect.IsActive = false;
    }

    public void OnCupInCard()
    {
        room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room01.GetBgObj.ActiveStage("小さい時メモアップ", "小さい時メモアップ");
    }

    List<int> answers;
    void BtnCheck(List<int> pushedkey)
    {
        // Acts only at four entries and only on a match, which also clears the card 04 flag; a
        // mismatch leaves pushedkey untouched.
        if (pushedkey.Count == answers.Count)
        {
            if (MyExtention.ListEqual(pushedkey, answers))
            {
                SaveDataUtility.SetBool("カード04ゲット", false);
                ReceiveTenkey();
            }
        }
    }

    public void OnBlueDoor()
    {
        // Before the door is open: with the code entered and the blue key held, the key is used
        // and the effect plays; without the key only the lid comes off; without the code nothing
        // happens. Once the door is open, a tap swaps the lid for the open door.
        if (!SaveDataUtility.GetBool("青色ドア開けた"))
        {
            if (SaveDataUtility.GetBool("青色ドア入力完了"))
            {
                if (Session.GetBoolean("アイテム青色鍵"))
                {
                    SaveDataUtility.SetBool("青色ドア開けた", true);
                    GetItem.ItemUsed("アイテム青色鍵");
                    bg_blueeffect.IsActive = true;
                    room01.ItemCheck();
                }
                else
                {
                    bg_blueopen.IsActive = true;
                }
            }
        }
        else
        {
            bg_blueopen.IsActive = false;
            bg_bluedooropen.IsActive = true;
        }
    }

    public void OnSBlueDoor()
    {
        // Until the code is entered the keypad stage is shown; after that the small door is shown
        // open.
        if (!SaveDataUtility.GetBool("青色ドア入力完了"))
        {
            room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room01.GetBgObj.ActiveStage("小さい時青いドアアップ", "小さい時青いドアアップ");
        }
        else
        {
            bg_sblueopen.IsActive = true;
        }
    }

    /// <summary>
    /// BlueDoorClose and SBlueDoorClose hide the open states without changing any save flag.
    /// </summary>
    public void BlueDoorClose()
    {
        bg_blueopen.IsActive = false;
        bg_bluedooropen.IsActive = false;
    }

    public void SBlueDoorClose()
    {
        bg_sblueopen.IsActive = false;
    }

    public void OnBlueDoorKey()
    {
        GetItem.ItemGet("Item_Key_Blue", "アイテム青色鍵");
        room01.GetUpScreen.Show("アイテム青色鍵");
        // The key is marked taken in both views; only the normal view's spot loses its collider.
        bluekey.IsRenderer = true;
        bluekey.IsColl2D = false;
        bluekey.Save();
        sbluekey.IsRenderer = true;
        sbluekey.Save();
        room01.ItemCheck();
    }

    public void OnCookie()
    {
        GetItem.ItemGet("Item_Cookie", "アイテムクッキー");
        room01.GetUpScreen.Show("アイテムクッキー");
        cookie.IsRenderer = true;
        cookie.IsColl2D = false;
        cookie.Save();
        // Read by IInit to restore the cookie collider after a reload.
        SaveDataUtility.SetBool("クッキーゲット", true);
        StartCoroutine(ICookieGet());
        room01.ItemCheck();
    }
    IEnumerator ICookieGet()
    {
        yield return CoroutineCommon.Wait(0.2f);
        // The collider is enabled 0.2 s after the pickup rather than in OnCookie itself.
        up_cookiecol.IsColl = true;
    }

    public void OnCard04()
    {
        room01.EventLock(true);
        // The card spot in the cup and in the small-view cup are both marked taken.
        cupcard.IsRenderer = true;
        cupcard.Save();
        card04.IsRenderer = true;
        card04.IsColl2D = false;
        card04.Save();
        room01.CardGet();
        // Read by IInit on the next initialisation.
        SaveDataUtility.SetBool("カード04ゲット", true);

        room01.ItemCheck();
    }

    void GomadareFinished()
    {
        if (AdInterstitial.Instance != null)
        {
            AdInterstitial.Instance.InterstitialShow();
        }
    }
}
