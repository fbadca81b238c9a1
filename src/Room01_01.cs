/*
 * Handles the brown-key and brown-door puzzle and the room's first card. It looks up the sofa key,
 * door, effect and card objects among Room01's backgrounds, consumes the key to open the door, and
 * records the card pickup so that the next init returns to the open door view.
 */
using UnityEngine;
using System.Collections;
using EscapeSystem;

public class Room01_01 : Room01_QBase {

    //クリア条件
    private SaveDataToObj brownkey;
    private SaveDataToObj card01;
    private IObjEvent browndoor;
    private IObjEvent bg_browneffect;
    private Animator browneffect;

    protected override IEnumerator IInit(Room01 _room01)
    {
        yield return base.IInit(_room01);

        //クリア条件に必要なオブジェクトを代入
        BgObjEvent bg_brownkey = room01.GetBgObj.GetBgObjEvent("ソファ", "茶色鍵");
        brownkey = bg_brownkey.GetSaveData;
        BgObjEvent bg_card01 = room01.GetBgObj.GetBgObjEvent("茶色ドア", "茶色ドアカード取った後");
        card01 = bg_card01.GetSaveData;
        browndoor = room01.GetBgObj.GetBgObjEvent("茶色ドア", "茶色ドアオープン");
        bg_browneffect = room01.GetBgObj.GetBgObjEvent("茶色ドア", "茶色ドアエフェクト");
        browneffect = room01.GetBgObj.GetBgObjEventComponent<Animator>("茶色ドア", "茶色ドアエフェクト");

        //アニメーション終了時
        browneffect.GetComponent<AddEventDelegate>().AddEvent(BrownEffectFinished);

        //カードを取ったあと初期化
        if (SaveDataUtility.GetBool("カード01ゲット", false)) {
            room01.OnBrownDoor();
            browndoor.IsActive = true;
            SaveDataUtility.SetBool("カード01ゲット", false);
        }

        yield return null;
    }

    public void OnBrownKey() {
        GetItem.ItemGet("Item_Key_Blown", "アイテム茶色鍵", true);
        room01.GetUpScreen.Show("アイテム茶色鍵");
        // The key becomes hidden and untappable, and Save stores that so it stays gone after a
        // reload.
        brownkey.IsRenderer = false;
        brownkey.IsColl2D = false;
        brownkey.Save();
        room01.ItemCheck();
    }

    public void OnBrownDoor() {
        // The first tap with the key in Session consumes it and plays the effect without showing
        // the open door; later taps show the open door.
        if (!SaveDataUtility.GetBool("茶色ドア開けた", false)) {
            if (Session.GetBoolean("アイテム茶色鍵", false)) {
                SaveDataUtility.SetBool("茶色ドア開けた", true);
                GetItem.ItemUsed("アイテム茶色鍵");
                bg_browneffect.IsActive = true;
                room01.ItemCheck();
            }
        } else {
            browndoor.IsActive = true;
        }
    }

    private void BrownEffectFinished() {
        bg_browneffect.IsActive = false;
    }

    public void BrownDoorClose() {
        browndoor.IsActive = false;
    }

    public void OnCard01() {
        room01.EventLock(true);
        // The card stays drawn but its collider is turned off, so it cannot be taken twice.
        card01.IsRenderer = true;
        card01.IsColl2D = false;
        card01.Save();
        room01.CardGet();
        SaveDataUtility.SetBool("カード01ゲット", true);
    }

    private void GomadareFinished() {

        //インタースティシャル広告を表示
        if (Singleton<AdInterstitial>.Instance != null) {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }

    }





}
