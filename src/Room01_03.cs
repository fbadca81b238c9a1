/*
 * Runs the green door stage of room 1. A knife cuts a mushroom button, the button is placed on the
 * green door, and a five-button pattern opens the door. MashKeyCheck hands a match to
 * ReceiveTenkey, which locks events while IMashTenkey saves きのこ入力完了 and reveals the door. Later
 * pickups, a bottle opened with the opener item and card 03, are persisted through SaveDataToObj
 * and SaveDataUtility. IInit fills every object field and replays the card 03 state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room01_03 : Room01_QBase
{
    SaveDataToObj knife, brownmash, mashroom, card03, bottle01, bottle02, greendoor;
    IObjEvent bg_greendoor, bg_greeneffect;

    Animator greeneffect;

    public Room01_03()
    {
        // Button pattern that MashKeyCheck compares through MyExtention.ListEqual.
        List<int> A = new List<int>();
        A.Add(1);
        A.Add(0);
        A.Add(0);
        A.Add(1);
        A.Add(1);

        answers = A;
    }

    void ReceiveTenkey()
    {
        // Events are locked so no tap is handled during the reveal; IMashTenkey unlocks at its
        // end.
        room01.EventLock(true);
        StartCoroutine(IMashTenkey());
    }
    IEnumerator IMashTenkey()
    {
        yield return CoroutineCommon.Wait(0.3f);

        SaveDataUtility.SetBool("きのこ入力完了", true);

        // OnGreenDoor only switches to the green door stage when 茶色ドア内ゲット is saved; either way the
        // effect and open door are shown 0.5 s later.
        OnGreenDoor();
        yield return CoroutineCommon.Wait(0.5f);
        bg_greeneffect.IsActive = true;
        bg_greendoor.IsActive = true;
        room01.EventLock(false);

        room01.ItemCheck();
    }

    //ルーム個別初期化
    protected override IEnumerator IInit(Room01 _room01)
    {

        yield return base.IInit(_room01);

        // Pattern entries arrive through MashKeyCheck.
        TenkeyFlag mash = room01.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("緑ドアボタン", "きのこマネージャ");
        mash.Init(MashKeyCheck);

        BgObjEvent bg_knife = room01.GetBgObj.GetBgObjEvent("帽子", "帽子あげナイフ取った後");
        knife = bg_knife.GetSaveData;
        bg_greendoor = room01.GetBgObj.GetBgObjEvent("緑色ドア", "緑ドア開け");
        bg_greeneffect = room01.GetBgObj.GetBgObjEvent("緑色ドア", "緑色ドアエフェクト");

        greeneffect = room01.GetBgObj.GetBgObjEventComponent<Animator>("緑色ドア", "緑色ドアエフェクト");
        // The effect's AddEventDelegate calls GreenEffectFinished, which hides the effect again.
        greeneffect.GetComponent<AddEventDelegate>().AddEvent(GreenEffectFinished);

        BgObjEvent bg_brownmash = room01.GetBgObj.GetBgObjEvent("茶色ドア", "茶色緑ドアボタン");
        brownmash = bg_brownmash.GetSaveData;

        BgObjEvent bg_mashroom = room01.GetBgObj.GetBgObjEvent("緑色ドア", "緑ドアボタン");
        mashroom = bg_mashroom.GetSaveData;

        BgObjEvent bg_bottle = room01.GetBgObj.GetBgObjEvent("緑色ドア", "緑ドアボトル取った後");
        bottle01 = bg_bottle.GetSaveData;

        UpObjEvent up_bottle = room01.GetUpScreen.GetUpObjEvent("アイテムボトル", "ボトルオープン");
        bottle02 = up_bottle.GetSaveData;

        BgObjEvent bg_card03 = room01.GetBgObj.GetBgObjEvent("緑色ドア", "緑ドアカード取った後");
        card03 = bg_card03.GetSaveData;

        // Returning after card 03 restores the opened green door and clears the flag so it runs
        // once.
        if (SaveDataUtility.GetBool("カード03ゲット"))
        {
            OnGreenDoor();
            bg_greendoor.IsActive = true;
            SaveDataUtility.SetBool("カード03ゲット", false);
        }
        yield return null;
    }

    void GreenEffectFinished()
    {
        bg_greeneffect.IsActive = false;
    }

    public void GreenEffect()
    {
        bg_greeneffect.IsActive = true;
    }

    List<int> answers;
    void MashKeyCheck(List<int> pushedkey)
    {
        if (pushedkey.Count == answers.Count)
        {
            // Checked only at five entries; a mismatch clears the list so input starts over.
            if (MyExtention.ListEqual(pushedkey, answers))
            {
                ReceiveTenkey();
            }
            else
            {
                pushedkey.Clear();
            }
        }
    }

    void OnMashBtn()
    {
        // Same TenkeyFlag that IInit registered MashKeyCheck on; flagInit runs before its stage is
        // shown.
        TenkeyFlag mash = room01.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("緑ドアボタン", "きのこマネージャ");
        mash.flagInit();
    }

    public void OnKnife()
    {
        GetItem.ItemGet("Item_Knife", "アイテムナイフ");
        room01.GetUpScreen.Show("アイテムナイフ");
        knife.IsRenderer = true;
        knife.IsColl2D = false;
        knife.Save();

        // Clears the card 02 flag, so Room01_02's IInit no longer reopens the pink door interior.
        SaveDataUtility.SetBool("カード02ゲット", false);
        room01.ItemCheck();
    }

    public void OnMashRoom()
    {
        // Needs the knife item in Session; the knife is used up to get the mushroom button.
        if (Session.GetBoolean("アイテムナイフ"))
        {
            GetItem.ItemUsed("アイテムナイフ");
            GetItem.ItemGet("Item_Mashroom", "アイテムきのこボタン");
            room01.GetUpScreen.Show("アイテムきのこボタン");
            room01.ItemCheck();
        }
    }

    public void OnGreenDoor()
    {
        if (SaveDataUtility.GetBool("茶色ドア内ゲット"))
        {
            // The open-door object is hidden before the stage switch; IMashTenkey and
            // OnUpGreenDoor turn it on again.
            bg_greendoor.IsActive = false;
            room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room01.GetBgObj.ActiveStage("緑色ドア", "緑色ドア");
        }
    }

    public void OnUpGreenDoor()
    {
        // Three states by save flags: unsolved and mushroom not yet placed, holding the mushroom
        // button places it; once placed, a tap opens the button stage; once solved, a tap shows
        // the door open.
        if (!SaveDataUtility.GetBool("きのこ入力完了"))
        {
            if (!SaveDataUtility.GetBool("きのこ使った"))
            {
                if (Session.GetBoolean("アイテムきのこボタン"))
                {
                    AudioController.Play("Mashroom");
                    GetItem.ItemUsed("アイテムきのこボタン");
                    brownmash.IsRenderer = true;
                    brownmash.Save();
                    mashroom.IsRenderer = true;
                    mashroom.Save();
                    SaveDataUtility.SetBool("きのこ使った", true);
                    room01.ItemCheck();
                }
            }
            else
            {
                OnMashBtn();
                room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
                room01.GetBgObj.ActiveStage("緑ドアボタン", "緑ドアボタン");
            }
        }
        else
        {
            bg_greendoor.IsActive = true;
        }
    }

    public void OnBottle()
    {
        GetItem.ItemGet("Item_Bottle01", "アイテムボトル");
        room01.GetUpScreen.Show("アイテムボトル");
        bottle01.IsRenderer = true;
        bottle01.IsColl2D = false;
        bottle01.Save();

        // Clears the card 03 flag so IInit stops restoring the green door stage.
        SaveDataUtility.SetBool("カード03ゲット", false);
        room01.ItemCheck();
    }

    public void OnUpBottle()
    {
        // Only works with the opener item, which is used up; the bottle is shown opened and its
        // icon is swapped to Item_Bottle02.
        if (Session.GetBoolean("アイテム栓抜き"))
        {
            AudioController.Play("Bottole");
            GetItem.ItemUsed("アイテム栓抜き");
            bottle02.IsRenderer = true;
            bottle02.Save();
            GetItem.ItemTexChange("Item_Bottle02", "アイテムボトル");
            StartCoroutine(IBottleOpen());
            room01.ItemCheck();
        }
    }
    IEnumerator IBottleOpen()
    {
        yield return CoroutineCommon.Wait(0.2f);
        // The opened bottle's collider is turned on 0.2 s after the tap and saved again.
        bottle02.IsColl2D = true;
        bottle02.Save();
    }

    public void OnCard03()
    {
        room01.EventLock(true);
        card03.IsRenderer = true;
        card03.IsColl2D = false;
        card03.Save();
        // The effect is hidden on pickup; after a reload, IInit reopens the green door through the
        // card 03 flag set below.
        bg_greeneffect.IsActive = false;

        room01.CardGet();
        SaveDataUtility.SetBool("カード03ゲット", true);

    }

    void GomadareFinished()
    {
        if (AdInterstitial.Instance != null)
        {
            AdInterstitial.Instance.InterstitialShow();
        }
    }
}
