/*
 * Runs the stage 5 room: it restores the room from saved flags, moves between background views,
 * counts collected cards and drives the clear key, the clear door and the ending. IInit waits for
 * the base setup, then shows the normal or large view from "状態変化", initializes every Room05_QBase
 * child in turn with this room, and registers the card and key callbacks on the effect controller.
 * CardGet raises the saved "Room05カード" count, and CardGetCount starts the key event when it
 * reaches 5. KeyFinish then grants the key. OnClearDoor uses up the key, and OnClearDoorOpen leads
 * through ClearMove to IEndingStart, which records the clear and changes to the "Result" scene.
 */
using System.Collections;
using UnityEngine;
using EscapeSystem;

public class Room05 : BaseGameManager
{
    EscapeSystem.BgObjEvent bg_cleardooropen;
    ElraLorBanner banner;

    /// <summary>
    /// Taken from this GameObject in IInit; CommonBgBack and OnClearDoor call into these, so both
    /// components must be present.
    /// </summary>
    Room05_02 q02;
    Room05_05 q05;
    
    protected override IEnumerator IInit()
    {
        // Waits for the base initialization to finish before any room-specific setup uses
        // GetBgObj, GetItem or the UI.
        yield return StartCoroutine(base.IInit());

        #region ルーム05決定初期化
        // "状態変化" selects the room size: false shows the normal base and disables ボトル02, true shows
        // the 大きい時ベース and disables クッキー.
        if (SaveDataUtility.GetBool("状態変化", false) == false)
        {
            // Writes back the same false value, so the default is stored explicitly.
            SaveDataUtility.SetBool("状態変化", false);
            GetBgObj.ActiveStage("背景", "ベース");
            GetItem.ItemuseCheck("アイテムボトル02", false);
        }
        else
        {
            GetBgObj.ActiveStage("背景", "大きい時ベース");
            GetItem.ItemuseCheck("アイテムクッキー", false);
        }
        #endregion

        banner = GetComponent<ElraLorBanner>();
        q02 = GetComponent<Room05_02>();
        q05 = GetComponent<Room05_05>();
        
        // Unity's GetComponentsInChildren also returns components on this GameObject itself; each
        // child's Init is awaited before the next starts, so they initialize one after another.
        Room05_QBase[] extentions = transform.GetComponentsInChildren<Room05_QBase>();
        foreach (var item in extentions)
        {
            yield return item.Init(this);
        }

        bg_cleardooropen = GetBgObj.GetBgObjEvent("玉座", "玉座奥ドア開け");

        // CardFinished and KeyFinish are passed to the effect controller as its card and key
        // callbacks.
        GetEffect.Init(CardFinished, KeyFinish);

        GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(new EventDelegate.Callback(CommonBgBack));


        // Restores the key if five cards are saved but "クリア鍵ゲット" is still false. IKeyFinish saves
        // that flag only after a 4 second wait, so leaving during that wait reaches this branch on
        // the next load.
        int count = SaveDataUtility.GetInt("Room05カード", 0);

        if (count == 5 && SaveDataUtility.GetBool("クリア鍵ゲット", false) == false)
        {
            GetItem.ItemGet("Item_Key_Room5", "アイテムクリア鍵05", true);
            SaveDataUtility.SetBool("クリア鍵ゲット", true);
        }
    }

    protected override IEnumerator IFadeEnd()
    {
        yield return StartCoroutine(base.IFadeEnd());
    }

    protected override void EscapeDoorOpen(bool isfirst = true)
    {
        // The isfirst argument is not used; every call starts the clear sequence.
        base.StartCoroutine(ClearMove());
    }

    private IEnumerator ClearMove()
    {

        yield return CoroutineCommon.Wait(0.5f);
        StartCoroutine(IEndingStart());
    }

    #region アイテム
    /// <summary>
    /// Enables whichever of クッキー and ボトル02 changes the current size and disables the other; the
    /// remaining listed items are always enabled.
    /// </summary>
    public void ItemCheck()
    {
        if (SaveDataUtility.GetBool("状態変化", false) == false)
        {
            GetItem.ItemuseCheck("アイテムクッキー", true);
            GetItem.ItemuseCheck("アイテムボトル02", false);
        }
        else
        {
            GetItem.ItemuseCheck("アイテムクッキー", false);
            GetItem.ItemuseCheck("アイテムボトル02", true);
        }

        GetItem.ItemuseCheck("アイテム筆01", true);
        GetItem.ItemuseCheck("アイテムスペード", true);
        GetItem.ItemuseCheck("アイテムカード01", true);
        GetItem.ItemuseCheck("アイテムカード02", true);
        GetItem.ItemuseCheck("アイテムカード03", true);
        GetItem.ItemuseCheck("アイテム筆02", true);
        GetItem.ItemuseCheck("アイテムハート01", true);
        GetItem.ItemuseCheck("アイテムハート02", true);
    }
    #endregion
    
    /// <summary>
    /// Maps the current background name to its parent view by substring, and the first matching
    /// branch wins. For example, a name containing "黒箱" first resets the black box through q02,
    /// then goes to 玉座 if "真ん中" is set or to 左側02 otherwise. Names that match no branch go to the
    /// base with false passed, as do all views in the large state.
    /// </summary>
    private void CommonBgBack()
    {
        if (SaveDataUtility.GetBool("状態変化", false) == false)
        {
            if (GetBgObj.GetBgName.Contains("玉座下"))
            { Bgmove(true, "背景", "玉座"); }

            else if (GetBgObj.GetBgName.Contains("黒箱"))
            {   q02.BlackBoxBack(); 
                if(SaveDataUtility.GetBool("真ん中", false)==true)
                { Bgmove(true, "背景", "玉座"); }
                else
                { Bgmove(true, "背景", "左側02"); } }

            else if (GetBgObj.GetBgName.Contains("赤箱"))
            { q02.RedBoxBacK();
                if (SaveDataUtility.GetBool("真ん中", false) == true)
                { Bgmove(true, "背景", "玉座"); }
                else { Bgmove(true, "背景", "右側02"); } }

            else if (GetBgObj.GetBgName.Contains("バラ") ||
                GetBgObj.GetBgName.Contains("フラミンゴボタン"))
            { Bgmove(true, "背景", "左側01"); }

            else if (GetBgObj.GetBgName.Contains("チェス")||
                GetBgObj.GetBgName.Contains("ろうそく左"))
            { Bgmove(true, "背景", "左側02"); }

            else if (GetBgObj.GetBgName.Contains("トランプ")||
                GetBgObj.GetBgName.Contains("ろうそく右")||
                GetBgObj.GetBgName.Contains("バケツ")||
                GetBgObj.GetBgName.Contains("カーテン"))
            { q05.CurtainUnderBack();
                // CurtainUnderBack runs before the move for every view in this group, not only the
                // curtain view.
                Bgmove(true, "背景", "右側02"); }

            else if (GetBgObj.GetBgName.Contains("箱04"))
            { Bgmove(true, "背景", "カーテン"); }
            
            else
            { Bgmove(false, "背景", "ベース"); }
        }
        else
        {
            Bgmove(false, "背景", "大きい時ベース");
        }
    }

    #region 移動
    public void OnLeft01()
    { Bgmove(true, "背景", "左側01"); }

    public void OnLeft02()
    {
        // 左側02, 右側02 and 玉座 can be reached only after Room05_01 sets "ゲート開き" when the gate opens.
        if (SaveDataUtility.GetBool("ゲート開き", false))
        { Bgmove(true, "背景", "左側02"); }
    }

    public void OnRight01()
    { Bgmove(true, "背景", "右側01"); }

    public void OnRight02()
    {
        if (SaveDataUtility.GetBool("ゲート開き", false))
        { Bgmove(true, "背景", "右側02"); }
    }

    public void OnChair()
    {
        if (SaveDataUtility.GetBool("ゲート開き", false))
        { Bgmove(true, "背景", "玉座"); }
    }

    public void OnLeftCandle()
    { Bgmove(true, "背景", "ろうそく左");}

    public void OnRightCandle()
    { Bgmove(true, "背景", "ろうそく右"); }

    public void OnBChair()
    { Bgmove(true, "背景", "大きい時玉座");}

    /// <summary>
    /// The isactive value goes as the second argument of the back button's SetActive. Callers pass
    /// true for sub-views and false when they return to a base view.
    /// </summary>
    void Bgmove(bool isactive, string location, string bgtag)
    {
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, isactive);
        GetBgObj.ActiveStage(location, bgtag);
    }
    #endregion
    #region カード
    void CardFinished()
    {
        // The ad manager may be absent, so it is used only when an instance exists.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }
        GetUIManager.GetOption.IsGomadareActive(true);
    }
    #endregion
    #region 鍵
    void KeyFinish()
    {
        StartCoroutine(IKeyFinish());
    }

    /// <summary>
    /// The key item is granted at once, but its flag is saved only after the 4 second wait. The
    /// event lock that CardGetCount set is released when the effect's event end callback runs.
    /// </summary>
    IEnumerator IKeyFinish()
    {
        AudioController.Play("KeyGet");
        GetItem.ItemGet("Item_Key_Room5", "アイテムクリア鍵05", true);

        yield return CoroutineCommon.Wait(4.0f);
        SaveDataUtility.SetBool("クリア鍵ゲット", true);
        GetEffect.OnEventEnd(() => {EventLock(false);});
    }
    #endregion
    #region ゴマダレ断念
    protected override void GomadareFinished()
    {
        // When the event ends, it unlocks input, sets the back button, refreshes item usability
        // and checks whether the fifth card should now start the key event.
        GetEffect.OnEventEnd(() =>
        {
            EventLock(false);
            GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            ItemCheck();
            CardGetCount();
        });
    }
    #endregion
    #region ドリンク&クッキー選択
    /// <summary>
    /// Returns to the normal size: it stores false, shows the normal base and enables the クッキー for
    /// the next change.
    /// </summary>
    protected override void UpDrinkSelect()
    {
        SaveDataUtility.SetBool("状態変化", false);
        Bgmove(false, "背景", "ベース");
        GetItem.ItemuseCheck("アイテムクッキー", true);
        GetItem.ItemuseCheck("アイテムボトル02", false);
    }

    protected override void DrinkSelectFinished()
    {
        GetItem.ItemuseCheck("アイテムボトル02", false);
    }

    public void OnUpDrink()
    {
        UpDrinkCookieSelect("ドリンク選択");
    }

    /// <summary>
    /// Changes to the large size, the reverse of UpDrinkSelect, and enables ボトル02 so the player can
    /// change back.
    /// </summary>
    protected override void UpCookieSelect()
    {
        SaveDataUtility.SetBool("状態変化", true);

        Bgmove(false, "背景", "大きい時ベース");
        GetItem.ItemuseCheck("アイテムクッキー", false);
        GetItem.ItemuseCheck("アイテムボトル02", true);
    }

    public void OnUpCookie()
    {
        UpDrinkCookieSelect("クッキー選択");
    }

    protected override void CookieSelectFinished()
    {
        GetItem.ItemuseCheck("アイテムクッキー", false);
    }

    /// <summary>
    /// Hides both close buttons while the drink or cookie up-screen is shown.
    /// </summary>
    void UpDrinkCookieSelect(string uptag)
    {
        GetUpScreen.Show(uptag);
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
    }
    #endregion

    #region クリア鍵
    public void CardGetCount()
    {
        // Only an exact count of 5 locks events and starts the key effect; any other count does
        // nothing here.
        int count = SaveDataUtility.GetInt("Room05カード", 0);
        if (count == 5)
        {
            EventLock(true);
            GetEffect.KeyEventStart();
        }
    }

    public void CardGet()
    {
        AudioController.Play("CardGet");
        // The saved count is incremented before the switch, and case n marks GetCard[n - 1] and
        // plays card effect n - 1. For example, a saved 2 becomes 3, which sets GetCard[2] and
        // calls CardEventStart(2). A count above 5 matches no case and is only saved.
        int count = SaveDataUtility.GetInt("Room05カード", 0);
        count++;
        switch (count)
        {
            case 1:
                GetUIManager.GetCard[0] = true;
                GetUIManager.GetOption.ColPanelActive(true);
                GetEffect.CardEventStart(0);
                break;

            case 2:
                GetUIManager.GetCard[1] = true;
                GetUIManager.GetOption.ColPanelActive(true);
                GetEffect.CardEventStart(1);
                break;

            case 3:
                GetUIManager.GetCard[2] = true;
                GetUIManager.GetOption.ColPanelActive(true);
                GetEffect.CardEventStart(2);
                break;

            case 4:
                GetUIManager.GetCard[3] = true;
                GetUIManager.GetOption.ColPanelActive(true);
                GetEffect.CardEventStart(3);
                break;

            case 5:
                GetUIManager.GetCard[4] = true;
                GetUIManager.GetOption.ColPanelActive(true);
                GetEffect.CardEventStart(4);
                break;
        }
        SaveDataUtility.SetInt("Room05カード", count);
    }

    public void OnClearDoor()
    {
        // The first tap while "アイテムクリア鍵05" is true in Session plays the clear effect, uses up the
        // key and stores the door flag. Without the key the tap does nothing. Once the flag is
        // set, taps show the open-door object.
        if (SaveDataUtility.GetBool("クリアドア開けた", false) == false)
        {
            if (Session.GetBoolean("アイテムクリア鍵05", false) == true)
            {
                q05.ClearEffect();
                GetItem.ItemUsed("アイテムクリア鍵05");
                SaveDataUtility.SetBool("クリアドア開けた", true);
            }
        }
        else
        {
            bg_cleardooropen.IsActive = true;
        }
    }

    public void OnClearDoorOpen()
    {
        EscapeDoorOpen(true);
    }

    /// <summary>
    /// Logs the clear with stage 5, stores the stage clear tag in PlayerPrefs and waits about half
    /// a second. It then marks the room cleared, turns off the loading text, locks the fade, hides
    /// the banner ad and fades over 2 seconds into "Result".
    /// </summary>
    IEnumerator IEndingStart()
    {
        ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage", 5);
        StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, clearstage));

        string cleartag = PublicMethod.StringBuild("ステージ5_クリア");
        PlayerPrefs.SetInt(cleartag, 1);

        yield return new WaitForSeconds(0.05f);
        // This measures real time with realtimeSinceStartup, so the 0.5 second wait still passes
        // when Time.timeScale is 0, unlike WaitForSeconds.
        float starttime = Time.realtimeSinceStartup;
        float diff = Time.realtimeSinceStartup - starttime;
        float interval = 0.5f;
        while (diff <= interval)
        {
            yield return null;
            diff = Time.realtimeSinceStartup - starttime; // 差分
        }

        yield return new WaitForSeconds(0.05f);
        IsCleared = true;
        yield return new WaitForSeconds(0.05f);
        CameraFade.IsLoadingTextShow = false;
        CameraFade.IsFadeLock = true;
        yield return new WaitForSeconds(0.1f);

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide();
        }

        yield return CameraFade.Trans(2f, "Result", 0.1f);
    }
    #endregion
}
