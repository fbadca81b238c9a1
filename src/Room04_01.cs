/*
 * Handles the taps for one corner of room 4: taking the knife, cutting the wire with it, and then
 * taking the stick, the hook and the first card. IInit has to run first, because it looks up each
 * background event and keeps only that event's SaveDataToObj handle. Every handler then sets flags
 * on those handles and calls Save. Progress is shared with the other Room04 parts through
 * SaveDataUtility keys. "ワイヤー切った" is the key that unlocks the hook, stick and card handlers here,
 * and the wire pickup in Room04_03.
 */
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room04_01 : Room04_QBase {

    /// <summary>
    /// These handles for the after-pickup and base images stay null until IInit has filled them, so
    /// a handler that runs before IInit would fail when it dereferences one.
    /// </summary>
    private SaveDataToObj itemknife;
    private SaveDataToObj wire;
    private SaveDataToObj stick;
    private SaveDataToObj hook;
    private SaveDataToObj card01;
    private SaveDataToObj basewire;
    private SaveDataToObj baseknife;

    protected override IEnumerator IInit(Room04 _room04)
    {
        // The base initialisation finishes before any of the lookups below run.
        yield return base.IInit(_room04);
        // Each lookup names a stage and an event inside it. Only the SaveDataToObj is kept, so
        // later handlers change and persist that object's state rather than the event itself.
        BgObjEvent bg_itemknife = room04.GetBgObj.GetBgObjEvent("テーブル", "ナイフ取った後");
        itemknife = bg_itemknife.GetSaveData;
        BgObjEvent bg_wire = room04.GetBgObj.GetBgObjEvent("棚", "ツタ取った後");
        wire = bg_wire.GetSaveData;
        BgObjEvent bg_stick = room04.GetBgObj.GetBgObjEvent("棚", "ステッキ取った後");
        stick = bg_stick.GetSaveData;
        BgObjEvent bg_hook = room04.GetBgObj.GetBgObjEvent("棚", "ホック取った後");
        hook = bg_hook.GetSaveData;
        BgObjEvent bg_card01 = room04.GetBgObj.GetBgObjEvent("棚", "カード01取った後");
        card01 = bg_card01.GetSaveData;
        BgObjEvent bg_basewire = room04.GetBgObj.GetBgObjEvent("ベース", "ツタ取った後01ベース");
        basewire = bg_basewire.GetSaveData;
        BgObjEvent bg_baseknife = room04.GetBgObj.GetBgObjEvent("ベース", "ナイフベース");
        baseknife = bg_baseknife.GetSaveData;
        yield return null;
    }

    public void Onknife() {
        // This pickup has no precondition. The knife is granted and shown, and IsColl2D is cleared
        // on the taken image. Both the table image and the base image are switched on and saved,
        // so the pickup persists.
        GetItem.ItemGet("St4_Itam_Up_Knife", "アイテムナイフ", true);
        room04.GetUpScreen.Show("アイテムナイフ");
        itemknife.IsRenderer = true;
        itemknife.IsColl2D = false;
        itemknife.Save();
        baseknife.IsRenderer = true;
        baseknife.Save();
    }

    public void OnWire() {
        // This acts only while Session reports the knife. The knife is used up, and the persistent
        // "ワイヤー切った" flag is set, which later gates OnHook, OnStick, OnCard01 and Room04_03.OnWire.
        if(Session.GetBoolean("アイテムナイフ", false)) {
            AudioController.Play("Knif");
            GetItem.ItemUsed("アイテムナイフ");
            wire.IsRenderer = true;
            wire.IsColl2D = false;
            wire.Save();
            basewire.IsRenderer = true;
            basewire.Save();
            SaveDataUtility.SetBool("ワイヤー切った", true);
        }
    }

    public void OnHook() {
        // The stick and the hook combine. If "ステッキ入手" was set by taking the stick first, the stick
        // is consumed and "アイテムステッキホック" is granted instead of a lone hook. Only the lone-hook
        // branch records "フック入手", which OnStick reads for the mirror case. For example, stick
        // first and then hook takes the else branch below.
        if(SaveDataUtility.GetBool("ワイヤー切った", false)) {
            if(!SaveDataUtility.GetBool("ステッキ入手", false)) {
                GetItem.ItemGet("Item_Hook", "アイテムホック", true);
                room04.GetUpScreen.Show("アイテムホック");
                hook.IsRenderer = true;
                hook.IsColl2D = false;
                hook.Save();
                SaveDataUtility.SetBool("フック入手", true);
            } else {
                GetItem.ItemUsed("アイテムスティック");
                GetItem.ItemGet("Item_Stecki&Hook", "アイテムステッキホック", true);
                room04.GetUpScreen.Show("アイテムホック");
                hook.IsRenderer = true;
                hook.IsColl2D = false;
                hook.Save();
            }
        }
    }

    public void OnStick() {
        // This mirrors OnHook with the roles swapped. If the hook was taken first ("フック入手"), the
        // hook is consumed here and the combined item is granted. In both branches the stick image
        // is hidden from further taps and saved.
        if(SaveDataUtility.GetBool("ワイヤー切った", false)) {
            if(!SaveDataUtility.GetBool("フック入手", false)) {
                GetItem.ItemGet("Item_Stecki", "アイテムスティック", true);
                room04.GetUpScreen.Show("アイテムスティック");
                stick.IsRenderer = true;
                stick.IsColl2D = false;
                stick.Save();
                SaveDataUtility.SetBool("ステッキ入手", true);
            } else {
                GetItem.ItemUsed("アイテムホック");
                GetItem.ItemGet("Item_Stecki&Hook", "アイテムステッキホック", true);
                room04.GetUpScreen.Show("アイテムスティック");
                stick.IsRenderer = true;
                stick.IsColl2D = false;
                stick.Save();
            }
        }
    }

    public void OnCard01() {
        // The card can only be taken after the wire is cut. Room events are locked before the card
        // image is saved as taken, and then room04.CardGet runs. "カード01ゲット" records the pickup.
        if(SaveDataUtility.GetBool("ワイヤー切った", false)) {
            room04.EventLock(true);
            card01.IsRenderer = true;
            card01.IsColl2D = false;
            card01.Save();
            room04.CardGet();
            SaveDataUtility.SetBool("カード01ゲット", true);
        }
    }

    private void GomadareFinished() {
        // The interstitial ad is shown only when the singleton instance exists. A scene without
        // one skips this step.
        if(Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }
}
