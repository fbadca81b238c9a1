/*
 * Runs the interactions for one view of room 03: a four-digit keypad on box A, a small door opened
 * with a key, and pickups of a glass, scoop, bottle, cookie and card. IInit first runs the base
 * setup, then registers BoxATenkeyCheck with the keypad, caches the save-data handles and event
 * objects the handlers toggle later, and hooks the end of the two effect animations. Most handlers
 * set renderer and collider flags on a save-data handle, call Save, record a SaveDataUtility flag
 * and then call room03.ItemCheck. Persistent flags such as "箱A入力完了" and "小さなドア開" decide whether a
 * tap runs the first-time puzzle or just reopens the solved view.
 */
using UnityEngine;
using EscapeSystem;
using System.Collections;
using System.Collections.Generic;

public class Room03_03 : Room03_QBase
{
    /// <summary>
    /// Save-data handles filled in IInit; each handler changes their flags and then calls Save so
    /// the change outlives the session.
    /// </summary>
    SaveDataToObj itemglass, tableglass, dishgalss01, dishgalss02, glassbase, boxaopen, bottleafter, card03,
        bottle, cookie, itemscop;

    /// <summary>
    /// Event objects that are only switched with IsActive and never saved, so they must be set
    /// again after a reload.
    /// </summary>
    IObjEvent bg_sdoor, bg_boxAopen, bg_sdooreffect, bg_boxaeffect;

    Animator sdooreffect,boxaeffect;

    /// <summary>
    /// Box A's keypad code, compared in order by BoxATenkeyCheck.
    /// </summary>
    List<int> answers = new List<int>();

    public Room03_03()
    {
        answers.Add(1);
        answers.Add(3);
        answers.Add(2);
        answers.Add(0);
    }

    /// <summary>
    /// Locks events before the coroutine starts so no taps land during its two half-second waits;
    /// IBoxAOpen unlocks at its end.
    /// </summary>
    private void ReceiveTenkey()
    {
        room03.EventLock(true);
        StartCoroutine(IBoxAOpen());
    }

    private IEnumerator IBoxAOpen()
    {
        yield return CoroutineCommon.Wait(0.5f);
        // The flag is set before the box opens so any later OnBoxA skips the keypad and shows the
        // opened box.
        SaveDataUtility.SetBool("箱A入力完了", true);
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "箱A");
        yield return CoroutineCommon.Wait(0.5f);
        // The effect object is turned on first; BoxAEffectFinished turns it off when its animation
        // event fires.
        bg_boxaeffect.IsActive = true;
        bg_boxAopen.IsActive = true;
        boxaopen.IsActive = true;
        boxaopen.Save();
        room03.EventLock(false);
        room03.ItemCheck();
    }

    protected override IEnumerator IInit(Room03 _room03)
    {
        yield return base.IInit(_room03);
        // Each key press on the keypad reports the keys pressed so far to BoxATenkeyCheck.
        TenkeyFlag boxatenkey = room03.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("箱Aボタン", "箱Aマネージャ");
        boxatenkey.Init(BoxATenkeyCheck);

        // セーブデータ取得
        BgObjEvent bg_itemglass = room03.GetBgObj.GetBgObjEvent("テーブルカップ", "透明カップ取得後");
        itemglass = bg_itemglass.GetSaveData;
        BgObjEvent bg_tableglass = room03.GetBgObj.GetBgObjEvent("テーブル", "テーブルコップ取った後");
        tableglass = bg_tableglass.GetSaveData;
        BgObjEvent bg_dishgalss01 = room03.GetBgObj.GetBgObjEvent("お皿01", "皿グラス");
        dishgalss01 = bg_dishgalss01.GetSaveData;
        BgObjEvent bg_dishgalss02 = room03.GetBgObj.GetBgObjEvent("お皿02", "皿02透明グラス使用");
        dishgalss02 = bg_dishgalss02.GetSaveData;
        BgObjEvent bg_glassbase = room03.GetBgObj.GetBgObjEvent("ベース", "ベースグラス");
        glassbase = bg_glassbase.GetSaveData;
        BgObjEvent bg_boxaopen = room03.GetBgObj.GetBgObjEvent("箱A", "箱A開");
        boxaopen = bg_boxaopen.GetSaveData;
        BgObjEvent bg_bottleafter = room03.GetBgObj.GetBgObjEvent("箱A", "箱Aアイテム取った後");
        bottleafter = bg_bottleafter.GetSaveData;
        BgObjEvent bg_bottle = room03.GetBgObj.GetBgObjEvent("箱A", "箱Aアイテム取った後");
        bottle = bg_bottle.GetSaveData;
        BgObjEvent bg_cookie = room03.GetBgObj.GetBgObjEvent("小さい時テーブル", "小さい時クッキー");
        cookie = bg_cookie.GetSaveData;
        BgObjEvent bg_scop = room03.GetBgObj.GetBgObjEvent("小さい時ドア", "スコップ取った後");
        itemscop = bg_scop.GetSaveData;
        BgObjEvent bg_card03 = room03.GetBgObj.GetBgObjEvent("小さい時ドア", "カード03");
        card03 = bg_card03.GetSaveData;
        bg_sdoor = room03.GetBgObj.GetBgObjEvent("小さい時ドア", "小さい時ドア");
        bg_boxAopen = room03.GetBgObj.GetBgObjEvent("箱A", "箱A正解後開け");
        bg_sdooreffect = room03.GetBgObj.GetBgObjEvent("小さい時ドア", "小さい時ドアエフェクト");
        bg_boxaeffect = room03.GetBgObj.GetBgObjEvent("箱A", "箱Aエフェクト");
        sdooreffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("小さい時ドア", "小さい時ドアエフェクト");
        // Without this callback the door effect would stay active after its animation ends.
        sdooreffect.GetComponent<AddEventDelegate>().AddEvent(SDoorEffectFinished);
        boxaeffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("箱A", "箱Aエフェクト");
        boxaeffect.GetComponent<AddEventDelegate>().AddEvent(BoxAEffectFinished);

        // カード入手時
        if (SaveDataUtility.GetBool("カード03ゲット", false))
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "小さい時ドア");
            SaveDataUtility.SetBool("カード03ゲット", false);
        }
        yield return null;
    }

    /// <summary>
    /// 小さい時ドアエフェクト終了時
    /// </summary>
    void SDoorEffectFinished()
    {
        bg_sdooreffect.IsActive = false;
    }

    void BoxAEffectFinished()
    {
        bg_boxaeffect.IsActive = false;
    }

    void BoxATenkeyCheck(List<int> pushedkey)
    {
        // Nothing is checked until four keys are in; for example 1,3,2 waits, 1,3,2,0 opens the
        // box, and 1,3,2,5 clears the list so the player starts over.
        if (pushedkey.Count == answers.Count)
        {
            if (MyExtention.ListEqual(pushedkey, answers))
            {
                // 数字が合った時
                ReceiveTenkey();
            }
            else
            {
                // 数字が外れた時
                pushedkey.Clear();
            }
        }
    }

    public void OnDish()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "お皿02");
    }

    public void OnUpDish()
    {
        // Places the glass only while the session flag for "アイテムグラス01" is set, and uses up that
        // item.
        if (Session.GetBoolean("アイテムグラス01", false))
        {
            AudioController.Play("Glass");

            GetItem.ItemUsed("アイテムグラス01");
            dishgalss01.IsRenderer = true;
            dishgalss01.Save();
            dishgalss02.IsRenderer = true;
            // Turns off the dish's collider so the glass cannot be placed again.
            dishgalss02.IsColl2D = false;
            dishgalss02.Save();
            glassbase.IsRenderer = true;
            glassbase.Save();

            room03.ItemCheck();
        }
    }

    public void OnBackTableGlass()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "テーブルカップ");
    }

    public void OnTableGlass()
    {
        // Sets "グラス取得", which Room03_04's OnUpTable reads; if the table is already black, CupAfter
        // runs here instead, so the black cup shows whichever of the two steps comes last.
        GetItem.ItemGet("Item_Glass1", "アイテムグラス01", true);
        room03.GetUpScreen.Show("アイテムグラス01");
        itemglass.IsRenderer = true;
        itemglass.IsColl2D = false;
        itemglass.Save();
        tableglass.IsRenderer = true;
        tableglass.Save();
        SaveDataUtility.SetBool("グラス取得", true);

        // 黒テーブルが判定
        if (SaveDataUtility.GetBool("黒テーブル", false))
        {
            room03.CupAfter();
        }
    }

    public void OnitemGlass()
    {
        room03.GetUpScreen.SelectShow("アイテムグラス02");
        room03.GetUpScreen.Show("アイテムグラス02");
    }

    public void OnBoxA()
    {
        // Before the code is solved, each visit resets the keypad with flagInit so earlier presses
        // do not count.
        if (!SaveDataUtility.GetBool("箱A入力完了", false))
        {
            TenkeyFlag boxatenkey = room03.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("箱Aボタン", "箱Aマネージャ");
            boxatenkey.flagInit();
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "箱Aボタン");
        }
        else
        {
            bg_boxAopen.IsActive = true;
        }
    }

    public void BoxABack()
    {
        bg_boxAopen.IsActive = false;
    }

    public void OnSFlowerDoor()
    {
        // 扉01が判定
        if (Session.GetBoolean("アイテムクローバー01", false))
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "小さい時ドア");
        }
    }

    public void OnSDoorup()
    {
        // 小さい時ドア
        if (!SaveDataUtility.GetBool("小さなドア開", false))
        {
            if (Session.GetBoolean("アイテム鍵", false))
            {
                bg_sdooreffect.IsActive = true;

                GetItem.ItemUsed("アイテム鍵");
                room03.ItemCheck();
                SaveDataUtility.SetBool("小さなドア開", true);
                room03.ItemCheck();
            }
        }
        else
        {
            bg_sdoor.IsActive = true;
        }
    }

    public void SDoorBack()
    {
        bg_sdoor.IsActive = false;
    }

    public void OnScop()
    {
        GetItem.ItemGet("Item_Scop", "アイテムスコップ", true);
        room03.GetUpScreen.Show("アイテムスコップ");
        itemscop.IsRenderer = true;
        itemscop.IsColl2D = false;
        itemscop.Save();
        // Calls ItemuseCheck for the scoop right after it is picked up.
        GetItem.ItemuseCheck("アイテムスコップ", true);
        room03.ItemCheck();
    }

    public void OnBottle()
    {
        GetItem.ItemGet("Item_Botle2", "アイテムボトル02", true);
        room03.GetUpScreen.Show("アイテムボトル02");
        bottle.IsRenderer = true;
        bottle.Save();
        // Turns off the opened box's collider so the bottle cannot be picked up twice.
        boxaopen.IsColl2D = false;
        boxaopen.Save();
        SaveDataUtility.SetBool("ボトルゲット", true);
        room03.ItemCheck();
    }

    public void OnCookie()
    {
        GetItem.ItemGet("Item_Cookie", "アイテムクッキー", true);
        room03.GetUpScreen.Show("アイテムクッキー");
        cookie.IsRenderer = true;
        cookie.IsColl2D = false;
        cookie.Save();
        room03.ItemCheck();
    }

    public void OnCard03()
    {
        // Locks events before the card is shown; this method does not unlock them.
        room03.EventLock(true);
        card03.IsRenderer = true;
        card03.IsColl2D = false;
        card03.Save();
        SaveDataUtility.SetBool("カード03ゲット", true);
        //ゴマダレ自動表示
        room03.CardGet();
        room03.ItemCheck();
    }

    void GomadareFinished()
    {
        if (Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }
}
