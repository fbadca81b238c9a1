/*
 * Runs a two-clock puzzle. ClockMove components call LClockCheck and RClockCheck with the digits
 * entered. Each check turns that clock's blue and red hands 30° per digit from the angles captured
 * in IInit, and sets leftok or rightok when the digits equal the stored answer. ReceiveTenkey
 * starts IClockOk only once both flags are true. IClockOk swaps every before/after visual, saves
 * the completion flag, and reveals the saved objects. IInit rebuilds the before/after state from
 * that flag. OnCard04 saves a card flag, and the next IInit moves to the sofa-back stage and
 * clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room02_04 : Room02_QBase {
    SaveDataToObj hiyokocard;
    SaveDataToObj clockbase;
    SaveDataToObj clockbbase;
    SaveDataToObj card04;
    SaveDataToObj hiyokoright;
    EscapeSystem.IObjEvent bg_hiyoko;
    EscapeSystem.IObjEvent bg_lbefore;
    EscapeSystem.IObjEvent bg_lafter;
    EscapeSystem.IObjEvent bg_rbefore;
    EscapeSystem.IObjEvent bg_rafter;
    EscapeSystem.IObjEvent bg_leftbefore;
    EscapeSystem.IObjEvent bg_leftafter;
    EscapeSystem.IObjEvent bg_rightbefore;
    EscapeSystem.IObjEvent bg_rightafter;
    EscapeSystem.IObjEvent bg_lblue;
    EscapeSystem.IObjEvent bg_lred;
    EscapeSystem.IObjEvent bg_rblue;
    EscapeSystem.IObjEvent bg_rred;
    /// <summary>
    /// Expected digits for the left clock (blue, red); ranswers is the same for the right clock.
    /// </summary>
    List<int> lanswers = new List<int>() { 3,3 };
    List<int> ranswers = new List<int>() { 11,6 };
    bool leftok = false;
    bool rightok = false;
    /// <summary>
    /// Current and initial z angles of each hand; the ...before values are read once at the end of
    /// IInit and are the zero point for every rotation.
    /// </summary>
    float lblue = 0;
    float lbluebefore = 0;
    float lred = 0;
    float lredbefore = 0;
    float rblue = 0;
    float rbluebefore = 0;
    float rred = 0;
    float rredbefore = 0;

    void ReceiveTenkey()
    {
        // Called after either clock is solved; nothing happens until the other one is solved too,
        // and neither flag is ever reset.
        if (leftok && rightok)
        {
            // Room input stays locked for the whole reveal sequence until IClockOk releases it at
            // the end.
            room02.EventLock(true);
            StartCoroutine(IClockOk());
        }
    }

    IEnumerator IClockOk() {
        yield return CoroutineCommon.Wait(0.3f);
        bg_lbefore.IsActive = false;
        bg_lafter.IsActive = true;
        bg_rbefore.IsActive = false;
        bg_rafter.IsActive = true;
        bg_leftbefore.IsActive = false;
        bg_leftafter.IsActive = true;
        bg_rightbefore.IsActive = false;
        bg_rightafter.IsActive = true;
        // Saved before the reveals so IInit picks the solved visuals if the room is initialised
        // again.
        EscapeSystem.SaveDataUtility.SetBool("時計入力完了",true);
        room02.OnBaseWatch();
        yield return CoroutineCommon.Wait(0.5f);
        bg_hiyoko.IsActive = true;
        yield return CoroutineCommon.Wait(0.5f);
        // Each object is saved right after being changed, so its visible state persists
        // independently of the completion flag.
        hiyokocard.IsRenderer = true;
        hiyokocard.Save();
        clockbase.IsRenderer = true;
        clockbase.Save();
        card04.IsActive = true;
        card04.Save();
        clockbbase.IsRenderer = true;
        clockbbase.Save();
        hiyokoright.IsRenderer = true;
        hiyokoright.Save();
        room02.EventLock(false);
        room02.ItemCheck();
    }

    /// <summary>
    /// The order matters: base.IInit must run first to set room02, and the hand angles are captured
    /// last, after the visuals for the saved state are set.
    /// </summary>
    protected override IEnumerator IInit(Room02 _room02) {
        yield return base.IInit(_room02);
        // ●ゲームマネージャーにイベントを登録
        ClockMove lclock = room02.GetBgObj.GetBgObjEventComponent<ClockMove>("時計左", "小さい時計マネージャ");
        lclock.Init(LClockCheck);
        ClockMove rclock = room02.GetBgObj.GetBgObjEventComponent<ClockMove>("時計右", "大時計マネージャ");
        rclock.Init(RClockCheck);
        // ●保存付イベントオブジェクトを登録
        EscapeSystem.BgObjEvent bg_hiyokocard = room02.GetBgObj.GetBgObjEvent("時計01", "鳥カード落ちた後");
        hiyokocard = bg_hiyokocard.GetSaveData;
        EscapeSystem.BgObjEvent bg_clockbase = room02.GetBgObj.GetBgObjEvent("ベース", "通常時時計");
        clockbase = bg_clockbase.GetSaveData;
        EscapeSystem.BgObjEvent bg_clockbbase = room02.GetBgObj.GetBgObjEvent("大きい時ベース", "時計大きい時");
        clockbbase = bg_clockbbase.GetSaveData;
        EscapeSystem.BgObjEvent bg_hiyokoright = room02.GetBgObj.GetBgObjEvent("時計右", "正解後ひよこ右");
        hiyokoright = bg_hiyokoright.GetSaveData;
        // ●イベントオブジェクト登録
        bg_hiyoko = room02.GetBgObj.GetBgObjEvent("時計01", "鳥カードくわえ");
        bg_lbefore = room02.GetBgObj.GetBgObjEvent("時計01", "時計左前");
        bg_lafter = room02.GetBgObj.GetBgObjEvent("時計01", "時計左後");
        bg_rbefore = room02.GetBgObj.GetBgObjEvent("時計01", "時計右前");
        bg_rafter = room02.GetBgObj.GetBgObjEvent("時計01", "時計右後");
        bg_leftbefore = room02.GetBgObj.GetBgObjEvent("時計左", "左正解前");
        bg_leftafter = room02.GetBgObj.GetBgObjEvent("時計左", "左正解後");
        bg_rightbefore = room02.GetBgObj.GetBgObjEvent("時計右", "右正解前");
        bg_rightafter = room02.GetBgObj.GetBgObjEvent("時計右", "右正解後");
        bg_lblue = room02.GetBgObj.GetBgObjEvent("時計01", "左青針前");
        bg_lred = room02.GetBgObj.GetBgObjEvent("時計01", "左赤針前");
        bg_rblue = room02.GetBgObj.GetBgObjEvent("時計01", "右青針前");
        bg_rred = room02.GetBgObj.GetBgObjEvent("時計01", "右赤針前");
        EscapeSystem.BgObjEvent bg_card04 = room02.GetBgObj.GetBgObjEvent("ソファ裏", "カード4枚目");
        card04 = bg_card04.GetSaveData;
        // All eight before/after objects follow the single completion flag, matching what IClockOk
        // sets.
        if (EscapeSystem.SaveDataUtility.GetBool("時計入力完了", false)) {
            bg_leftbefore.IsActive = false;
            bg_leftafter.IsActive = true;
            bg_rightbefore.IsActive = false;
            bg_rightafter.IsActive = true;
            bg_lbefore.IsActive = false;
            bg_lafter.IsActive = true;
            bg_rbefore.IsActive = false;
            bg_rafter.IsActive = true;
        } else {
            bg_leftbefore.IsActive = true;
            bg_leftafter.IsActive = false;
            bg_rightbefore.IsActive = true;
            bg_rightafter.IsActive = false;
            bg_lbefore.IsActive = true;
            bg_lafter.IsActive = false;
            bg_rbefore.IsActive = true;
            bg_rafter.IsActive = false;
        }
        // ●カード入手後処理
        if (EscapeSystem.SaveDataUtility.GetBool("カード04ゲット", false)) {
            room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room02.GetBgObj.ActiveStage("背景", "ソファ裏");
            EscapeSystem.SaveDataUtility.SetBool("状態変化", false);
            EscapeSystem.SaveDataUtility.SetBool("カード04ゲット", false);
            room02.ItemCheck();
        }
        // ●イベントオブジェクトの初期値を変数へ保存
        lbluebefore = bg_lblue.GetTransform.localEulerAngles.z;
        lredbefore = bg_lred.GetTransform.localEulerAngles.z;
        rbluebefore = bg_rblue.GetTransform.localEulerAngles.z;
        rredbefore = bg_rred.GetTransform.localEulerAngles.z;
        yield return null;
    }

    public void OnSofaBack() {
        room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room02.GetBgObj.ActiveStage("背景", "ソファ裏");
    }

    public void OnTableDish() {
        room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room02.GetBgObj.ActiveStage("背景", "皿");
    }

    /// <summary>
    /// Needs at least two entries in pushedkey: index 0 drives the blue hand and index 1 drives the
    /// red hand.
    /// </summary>
    void LClockCheck(List<int> pushedkey)
    {
        // Example: digits [3, 3] turn each hand 90° clockwise (z decreases by 90) from its initial
        // angle, which is the left answer.
        var bluetopoint = pushedkey[0] * 30f;
        lblue = lbluebefore - bluetopoint;
        bg_lblue.GetTransform.localEulerAngles = new Vector3(0,0,lblue);
        var redtopoint = pushedkey[1] * 30f;
        lred = lredbefore - redtopoint;
        bg_lred.GetTransform.localEulerAngles = new Vector3(0, 0, lred);
        if (MyExtention.ListEqual(pushedkey, lanswers))
        {
            leftok = true;
            ReceiveTenkey();
        } else
        {
            // Clears the caller's list on a wrong answer, so the next entry starts from an empty
            // list.
            pushedkey.Clear();
        }
    }

    void RClockCheck(List<int> pushedkey)
    {
        // For the right answer [11, 6], the blue hand turns 330° and the red hand turns 180° from
        // their initial angles.
        var bluetopoint = pushedkey[0] * 30f;
        rblue = rbluebefore - bluetopoint;
        bg_rblue.GetTransform.localEulerAngles = new Vector3(0, 0, rblue);
        var redtopoint = pushedkey[1] * 30f;
        rred = rredbefore - redtopoint;
        bg_rred.GetTransform.localEulerAngles = new Vector3(0, 0, rred);
        if (MyExtention.ListEqual(pushedkey, ranswers))
        {
            rightok = true;
            ReceiveTenkey();
        } else
        {
            pushedkey.Clear();
        }
    }

    /// <summary>
    /// The input lock set here is not released in this method.
    /// </summary>
    public void OnCard04() {
        room02.EventLock(true);
        card04.IsActive = false;
        card04.Save();
        room02.CardGet();
        EscapeSystem.SaveDataUtility.SetBool("カード04ゲット", true);
        room02.ItemCheck();
    }

    /// <summary>
    /// Shows an interstitial ad only if its singleton instance exists.
    /// </summary>
    void GomadareFinished() {
        if(AdInterstitial.Instance != null) {
            AdInterstitial.Instance.InterstitialShow();
        }
    }
}
