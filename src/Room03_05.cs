/*
 * Sets up the box B keypad, the rainbow and bud sequence, and the card 05 pickup for room 3. IInit
 * looks up each scene object's save handle and event through room03's background manager. It
 * registers BoxBCheck as the keypad callback and hooks the animation-finished events that hide the
 * effects. Keypad input flows from BoxBCheck through ReceiveTenkey to IBoxBOk, which opens the
 * box. Pressing its switch runs IBudGrow, and taking the card sets a flag that the next IInit uses
 * to return to the rainbow view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room03_05 : Room03_QBase
{
    /// <summary>
    /// Save-data handles for scene objects; changing IsRenderer, IsColl2D or IsActive is persisted
    /// by calling Save on the same handle.
    /// </summary>
    SaveDataToObj boxbopen;
    SaveDataToObj boxbswitch;
    SaveDataToObj sun;
    SaveDataToObj rainbow;
    SaveDataToObj bud;
    SaveDataToObj sbud;
    SaveDataToObj card05;
    SaveDataToObj scard05base;
    SaveDataToObj scard05rainbow;
    SaveDataToObj card05base;
    SaveDataToObj srainbow;
    IObjEvent bg_rainbow;
    IObjEvent bg_boxbeffect;
    IObjEvent bg_cleardooreffect;
    Animator boxbeffect;
    Animator cleardooreffect;
    /// <summary>
    /// Expected keypad sequence, filled in the constructor as 5, 4, 9.
    /// </summary>
    List<int> answers;
    public Room03_05()
    {
        List<int> temp = new List<int>();
        temp.Add(5);
        temp.Add(4);
        temp.Add(9);
        answers = temp;
    }
    /// <summary>
    /// Locks other input for the whole opening sequence; IBoxBOk releases the lock when it
    /// finishes.
    /// </summary>
    void ReceiveTenkey()
    {
        room03.EventLock(true);
        StartCoroutine(IBoxBOk());
    }
    /// <summary>
    /// Marks input done first, so OnUpBoxB stops reopening the keypad. Next it moves to the box
    /// view, then waits so the effect plays on the shown stage. It then reveals the open box and
    /// enables the switch's collider so OnBoxBSwitch can fire.
    /// </summary>
    IEnumerator IBoxBOk()
    {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("箱B入力完了", true);
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "箱B");
        yield return CoroutineCommon.Wait(0.5f);
        bg_boxbeffect.IsActive = true;
        boxbopen.IsRenderer = true;
        boxbopen.Save();
        boxbswitch.IsColl2D = true;
        boxbswitch.Save();
        room03.EventLock(false);
        room03.ItemCheck();
    }
    /// <summary>
    /// The base coroutine must run first because it assigns room03, which every lookup below uses.
    /// </summary>
    protected override IEnumerator IInit(Room03 _room03)
    {
        yield return base.IInit(_room03);
        TenkeyFlag boxatenkey = room03.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("箱Bボタン", "箱Bマネージャ");
        // The keypad passes its pressed-key list to BoxBCheck.
        boxatenkey.Init(BoxBCheck);
        BgObjEvent bg_boxbopen = room03.GetBgObj.GetBgObjEvent("箱B", "箱B開");
        boxbopen = bg_boxbopen.GetSaveData;
        BgObjEvent bg_boxbswitch = room03.GetBgObj.GetBgObjEvent("箱B", "箱Bボタン押");
        boxbswitch = bg_boxbswitch.GetSaveData;
        BgObjEvent bg_sun = room03.GetBgObj.GetBgObjEvent("ベース", "太陽ベース");
        sun = bg_sun.GetSaveData;
        BgObjEvent bg_rainbowbase = room03.GetBgObj.GetBgObjEvent("ベース", "ベース虹");
        rainbow = bg_rainbowbase.GetSaveData;
        BgObjEvent bg_bud = room03.GetBgObj.GetBgObjEvent("フラワー", "芽伸び");
        bud = bg_bud.GetSaveData;
        BgObjEvent bg_sbud = room03.GetBgObj.GetBgObjEvent("小さい時花", "小さい時芽伸び");
        sbud = bg_sbud.GetSaveData;
        BgObjEvent bg_card05 = room03.GetBgObj.GetBgObjEvent("小さい時虹02", "小さい時カード05");
        card05 = bg_card05.GetSaveData;
        BgObjEvent bg_scard05base5 = room03.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい時カード05取得後");
        scard05base = bg_scard05base5.GetSaveData;
        BgObjEvent bg_scard05rainbow = room03.GetBgObj.GetBgObjEvent("小さい時虹01", "小さい時カード05取得後虹");
        scard05rainbow = bg_scard05rainbow.GetSaveData;
        BgObjEvent bg_card05base = room03.GetBgObj.GetBgObjEvent("ベース", "カード05ベース");
        card05base = bg_card05base.GetSaveData;
        BgObjEvent bg_srainbow = room03.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい時虹かかり");
        srainbow = bg_srainbow.GetSaveData;
        bg_rainbow = room03.GetBgObj.GetBgObjEvent("小さい時虹01", "虹かかり");
        bg_boxbeffect = room03.GetBgObj.GetBgObjEvent("箱B", "箱Bエフェクト");
        bg_cleardooreffect = room03.GetBgObj.GetBgObjEvent("扉", "クリアドアエフェクト");
        boxbeffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("箱B", "箱Bエフェクト");
        // The animator's event callbacks switch the effect objects off again once their animation
        // ends.
        boxbeffect.GetComponent<AddEventDelegate>().AddEvent(BoxBEffectFinished);
        cleardooreffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("扉", "クリアドアエフェクト");
        cleardooreffect.GetComponent<AddEventDelegate>().AddEvent(ClearDoorEffectFinished);
        // Restores the rainbow after a reload once the switch sequence has already run.
        if(SaveDataUtility.GetBool("箱Bボタン押した", false)) bg_rainbow.IsActive = true;
        // Set by OnCard05 before the card effect; on the next IInit it returns the view to the
        // rainbow stage and clears itself, so this happens once per pickup.
        if(SaveDataUtility.GetBool("カード05ゲット", false))
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "小さい時虹02");
            SaveDataUtility.SetBool("カード05ゲット", false);
        }
        yield return null;
    }
    void BoxBEffectFinished()
    {
        bg_boxbeffect.IsActive = false;
    }
    void ClearDoorEffectFinished()
    {
        bg_cleardooreffect.IsActive = false;
    }
    /// <summary>
    /// Waits until three keys are in. For example, [5, 4, 9] opens the box, while [5, 4, 8] clears
    /// the list so entry starts over. A list of one or two keys is left untouched.
    /// </summary>
    void BoxBCheck(List<int> pushedkey)
    {
        if (pushedkey.Count == answers.Count)
        {
            if (MyExtention.ListEqual(pushedkey, answers)) { ReceiveTenkey(); }
            else { pushedkey.Clear(); }
        }
    }
    /// <summary>
    /// After the box is solved this does nothing. Otherwise it resets the keypad's collected keys
    /// before showing the keypad view.
    /// </summary>
    public void OnUpBoxB()
    {
        if (!SaveDataUtility.GetBool("箱B入力完了", false))
        {
            TenkeyFlag boxatenkey = room03.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("箱Bボタン", "箱Bマネージャ");
            boxatenkey.flagInit();
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "箱Bボタン");
        }
    }
    /// <summary>
    /// Disables the switch collider and saves, so the sequence cannot be started twice.
    /// </summary>
    public void OnBoxBSwitch()
    {
        boxbswitch.IsRenderer = true;
        boxbswitch.IsColl2D = false;
        boxbswitch.Save();
        room03.EventLock(true);
        StartCoroutine(IBudGrow());
    }
    /// <summary>
    /// Fades in the sun, then the rainbow on the base view. It then grows the bud on the flower
    /// view and returns to the base view. Each Save comes after its tween or animation wait, so the
    /// saved state matches the finished visuals. The lock is released and the pressed flag saved
    /// only at the end.
    /// </summary>
    IEnumerator IBudGrow()
    {
        yield return CoroutineCommon.Wait(0.5f);
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        room03.GetBgObj.ActiveStage("背景", "ベース");
        yield return CoroutineCommon.Wait(0.3f);
        AudioController.Play("Rainbow");
        sun.GetComponent<TweenAlpha>().PlayForward();
        yield return CoroutineCommon.Wait(1f);
        sun.Save();
        yield return CoroutineCommon.Wait(0.3f);
        rainbow.GetComponent<TweenAlpha>().PlayForward();
        yield return CoroutineCommon.Wait(1.5f);
        rainbow.Save();
        srainbow.IsRenderer = true;
        srainbow.Save();
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "フラワー");
        yield return CoroutineCommon.Wait(0.3f);
        bud.IsRenderer = true;
        bud.GetComponent<Animator>().Play("move");
        yield return CoroutineCommon.Wait(2f);
        bud.Save();
        sbud.IsActive = true;
        sbud.Save();
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        room03.GetBgObj.ActiveStage("背景", "ベース");
        room03.EventLock(false);
        room03.ItemCheck();
        SaveDataUtility.SetBool("箱Bボタン押した", true);
        bg_rainbow.IsActive = true;
    }
    public void OnBud()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "小さい時虹01");
    }
    public void OnRainbow()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "小さい時虹02");
    }
    public void ClearDoorEffect()
    {
        bg_cleardooreffect.IsActive = true;
    }
    /// <summary>
    /// Updates all card-related objects in both states before handing off to room03's card routine.
    /// The input lock set here is not released in this method.
    /// </summary>
    public void OnCard05()
    {
        room03.EventLock(true);
        card05.IsRenderer = true;
        card05.IsColl2D = false;
        card05.Save();
        scard05base.IsRenderer = true;
        scard05base.Save();
        scard05rainbow.IsRenderer = true;
        scard05rainbow.Save();
        card05base.IsRenderer = true;
        card05base.Save();
        SaveDataUtility.SetBool("カード05ゲット", true);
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
