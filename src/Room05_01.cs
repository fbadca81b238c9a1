/*
 * Runs two puzzles of the stage 5 room: a flamingo button sequence that opens the gate, and a pink
 * chess king that reveals card 01. IInit finds the background objects and their save data,
 * registers FramingoCheck with the flamingo input, registers AnimaFinished on the flamingo
 * animation and restores the saved state. A correct sequence locks events and plays the animation.
 * Its end event runs IGateOpen, which sets "ゲート開き" and so unlocks the moves in Room05 that are
 * gated on it. Tapping the king reveals the card, and taking the card calls room05.CardGet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EscapeSystem;

public class Room05_01 : Room05_QBase
{
    /// <summary>
    /// Save-data handles for background objects; each change to IsRenderer or IsColl2D here is
    /// followed by a Save call.
    /// </summary>
    SaveDataToObj gateopen;
    SaveDataToObj gateright;
    SaveDataToObj gateleft;
    SaveDataToObj pinkking;
    SaveDataToObj kingafter;
    SaveDataToObj card01;
    SaveDataToObj chessbase;
    SaveDataToObj card01left;

    EscapeSystem.IObjEvent bg_gatehalf;
    EscapeSystem.IObjEvent bg_pinksmoke;
    EscapeSystem.IObjEvent bg_framingo01;
    EscapeSystem.IObjEvent bg_framingo02;
    Animator bg_framingo;

    /// <summary>
    /// The expected flamingo sequence, filled in the constructor as 1, 0, 1, 0.
    /// </summary>
    List<int> answers = new List<int>();

    public Room05_01()
    {
        answers.Add(1);
        answers.Add(0);
        answers.Add(1);
        answers.Add(0);
    }

    private void ReceiveFramingo()
    {
        // Events stay locked through the animation until IGateOpen finishes.
        room05.EventLock(true);
        StartCoroutine(IFramingo());
    }

    private IEnumerator IFramingo()
    {
        yield return CoroutineCommon.Wait(0.5f);
        bg_framingo.Play("move");
    }

    private void AnimaFinished()
    {
        StartCoroutine(IGateOpen());
    }

    /// <summary>
    /// Stores the input flag first, shows the base view so the half gate and the flamingo change
    /// appear in steps, then saves the three gate objects and "ゲート開き". After 0.8 seconds it returns
    /// to the flamingo view, unlocks and refreshes items.
    /// </summary>
    private IEnumerator IGateOpen()
    {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("フラミンゴ01入力完了", true);
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room05.GetBgObj.ActiveStage("背景", "ベース");
        yield return CoroutineCommon.Wait(0.5f);
        bg_gatehalf.IsActive = true;
        yield return CoroutineCommon.Wait(0.5f);
        bg_framingo01.IsActive = false;
        bg_framingo02.IsActive = true;

        gateopen.IsRenderer = true;
        gateopen.Save();

        gateright.IsRenderer = true;
        gateright.Save();

        gateleft.IsRenderer = true;
        gateleft.Save();

        SaveDataUtility.SetBool("ゲート開き", true);

        yield return CoroutineCommon.Wait(0.8f);
        
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room05.GetBgObj.ActiveStage("背景", "フラミンゴボタン");
        room05.EventLock(false);
        room05.ItemCheck();
    }


    protected override IEnumerator IInit(Room05 _room05)
    {
        yield return base.IInit(_room05);


        FramingoInput framingo = room05.GetBgObj.GetBgObjEventComponent<FramingoInput>("フラミンゴボタン", "フラミンゴ01マネージャ");
        framingo.Init(FramingoCheck);

        EscapeSystem.BgObjEvent bg_gateopen = room05.GetBgObj.GetBgObjEvent("ベース", "ゲート02");
        gateopen = bg_gateopen.GetSaveData;
        EscapeSystem.BgObjEvent bg_gateright = room05.GetBgObj.GetBgObjEvent("右側01", "ゲート開け右側01");
        gateright = bg_gateright.GetSaveData;
        EscapeSystem.BgObjEvent bg_gateleft = room05.GetBgObj.GetBgObjEvent("左側01", "ゲート開き左側");
        gateleft = bg_gateleft.GetSaveData;
        EscapeSystem.BgObjEvent bg_pinkking = room05.GetBgObj.GetBgObjEvent("チェス", "ピンクキング");
        pinkking = bg_pinkking.GetSaveData;
        EscapeSystem.BgObjEvent bg_kingafter = room05.GetBgObj.GetBgObjEvent("左側02", "チェス後");
        kingafter = bg_kingafter.GetSaveData;
        EscapeSystem.BgObjEvent bg_chessbase = room05.GetBgObj.GetBgObjEvent("ベース", "チェスベース");
        chessbase = bg_chessbase.GetSaveData;
        EscapeSystem.BgObjEvent bg_card01left = room05.GetBgObj.GetBgObjEvent("左側02", "カード01後");
        card01left = bg_card01left.GetSaveData;
        EscapeSystem.BgObjEvent bg_card01 = room05.GetBgObj.GetBgObjEvent("チェス", "カード01");
        card01 = bg_card01.GetSaveData;

        bg_gatehalf = room05.GetBgObj.GetBgObjEvent("ベース", "ゲート01");
        bg_pinksmoke = room05.GetBgObj.GetBgObjEvent("チェス", "ピンク煙");
        bg_framingo01 = room05.GetBgObj.GetBgObjEvent("フラミンゴボタン", "フラミンゴ01");
        bg_framingo02 = room05.GetBgObj.GetBgObjEvent("フラミンゴボタン", "フラミンゴ02");
        bg_framingo = room05.GetBgObj.GetBgObjEventComponent<Animator>("フラミンゴボタン", "フラミンゴアニメ");

        // The animator's AddEventDelegate calls AnimaFinished, which is how the gate sequence
        // starts after the move animation.
        bg_framingo.GetComponent<AddEventDelegate>().AddEvent(AnimaFinished);

        // Shows flamingo 01 before the input is solved and flamingo 02 after it.
        if (!SaveDataUtility.GetBool("フラミンゴ01入力完了", false))
        {
            bg_framingo01.IsActive = true;
            bg_framingo02.IsActive = false;
        }
        else
        {
            bg_framingo01.IsActive = false;
            bg_framingo02.IsActive = true;
        }

        // If the king was already tapped and the card not yet taken, the card fade is replayed and
        // the card is made tappable. It is saved after a one second wait, presumably so the fade
        // has progressed before the state is stored.
        if (SaveDataUtility.GetBool("キングタップ", false) && !SaveDataUtility.GetBool("カード01ゲット", false))
        {
            card01.GetComponent<TweenAlpha>().PlayForward();
            card01.IsColl2D = true;
            StartCoroutine(Card01Save());
        }

        yield return null;
    }

    IEnumerator Card01Save()
    {
        yield return CoroutineCommon.Wait(1.0f);
        card01.Save();
    }

    private void FramingoCheck(List<int> pushedkey)
    {
        // Input is judged only once it holds 4 entries. For example, [1, 0, 1] waits for more, [1,
        // 0, 1, 0] opens the gate, and [1, 0, 0, 1] clears the passed list in place.
        if (pushedkey.Count == answers.Count)
        {
            if (pushedkey.ListEqual(answers))
            {
                ReceiveFramingo();
            }
            else
            {
                pushedkey.Clear();
            }
        }
    }

    public void OnFramingoBtn()
    {
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room05.GetBgObj.ActiveStage("背景", "フラミンゴボタン");
    }

    public void OnChess()
    {
        // The pink smoke is hidden on entering the chess view, so it shows only after OnPinkKing
        // turns it on.
        bg_pinksmoke.IsActive = false;
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room05.GetBgObj.ActiveStage("背景", "チェス");
    }

    public void OnPinkKing()
    {
        // Hides the king's collider and saves the after-chess objects. "キングタップ" is stored at once,
        // so IInit can restore the card if the room is left during the 5 second wait.
        room05.EventLock(true);
        pinkking.IsRenderer = true;
        pinkking.IsColl2D = false;
        pinkking.Save();

        kingafter.IsRenderer = true;
        kingafter.Save();
        chessbase.IsRenderer = true;
        chessbase.Save();
        card01left.IsRenderer = true;
        card01left.Save();

        bg_pinksmoke.IsActive = true;
        card01.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(ICardCollOn());
        SaveDataUtility.SetBool("キングタップ", true);
    }

    private IEnumerator ICardCollOn()
    {
        // The card becomes tappable and events unlock only after the 5 second wait, which lets the
        // fade play.
        yield return CoroutineCommon.Wait(5.0f);
        card01.IsColl2D = true;
        card01.Save();
        room05.EventLock(false);
        room05.ItemCheck();
    }

    public void OnCard01()
    {
        // Hides the card in both the chess view and the left view. CardGet then raises the shared
        // card count for the room, and "カード01ゲット" stops IInit from showing the card again.
        room05.EventLock(true);
        card01.IsRenderer = false;
        card01.IsColl2D = false;
        card01.Save();
        card01left.IsRenderer = false;
        card01left.Save();
        room05.CardGet();

        SaveDataUtility.SetBool("カード01ゲット", true);
    }

    void GomadareFinished()
    {
        if (Singleton<AdInterstitial>.Instance != null)
        { Singleton<AdInterstitial>.Instance.InterstitialShow(); }
    }
}
