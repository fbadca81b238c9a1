/*
 * Runs one escape room: on init it restores the view and item states from saved flags, then routes
 * each tap to a zoomed background view through Bgmove, handing puzzle-specific work to the
 * Room01_01 to Room01_05 components. A saved flag under "状態変化" picks a normal or a small state,
 * and each state has its own base view, back-navigation map and usable item; the drink and cookie
 * screens switch between them. Cards are counted in save data. Reaching five starts the key
 * effect, and its end grants the clear key, which opens the yellow door and leads to the
 * stage-clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room01 : BaseGameManager 
{
    /// <summary>
    /// Cushion event in the sofa view; OnSofaCap hides it on each entry and OnCussion toggles it.
    /// </summary>
    private BgObjEvent bg_sofacussion;
    /// <summary>
    /// Hat event; OnHat hides it on each entry and OnUpHat toggles it.
    /// </summary>
    private BgObjEvent bg_hat;

    //バナー
    private ElraLorBanner banner;

    //クリア条件
    private Room01_01 q01;
    private Room01_02 q02;
    private Room01_03 q03;
    private Room01_04 q04;
    private Room01_05 q05;

    //Bgアイテムフラグ
    private bool issofa;
    private bool ishat;

    protected override IEnumerator IInit()
    {
        yield return StartCoroutine(base.IInit());

        //最初の状態
        if (!SaveDataUtility.GetBool("状態変化", false)) {
            SaveDataUtility.SetBool("状態変化", false);
            GetBgObj.ActiveStage("ベース", "ベース");
            GetItem.ItemuseCheck("アイテムクッキー", false);
        } else {
            GetBgObj.ActiveStage("小さい時ベース", "小さい時ベース");
            GetItem.ItemuseCheck("アイテムボトル", false);
        }

        //検索
        banner = GetComponent<ElraLorBanner>();

        //Room01のクリア条件を検索
        q01 = GetComponent<Room01_01>();
        q02 = GetComponent<Room01_02>();
        q03 = GetComponent<Room01_03>();
        q04 = GetComponent<Room01_04>();
        q05 = GetComponent<Room01_05>();
        // GetComponentsInChildren also returns components on this object, and each Init is awaited
        // in turn. q01 to q05 are assigned first because an extension can call back into this
        // class: Room01_01's init calls OnBrownDoor, which uses q01.
        Room01_QBase[] extentions = transform.GetComponentsInChildren<Room01_QBase>();
        for (int i = 0; i < extentions.Length; i++) {
            yield return extentions[i].Init(this);
        }

        bg_sofacussion = GetBgObj.GetBgObjEvent("ソファ", "クッションあげ");

        bg_hat = GetBgObj.GetBgObjEvent("帽子", "帽子あげ");


        //アップバーの非アクティブイベント代入
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(new EventDelegate.Callback(CommonBgBack));

        //エフェクトの初期化
        GetEffect.Init(CardFinished, KeyFinish);

        //カードの取得数
        int count = SaveDataUtility.GetInt("Room01カード", 0);
        // With five cards saved but the key flag unset, the key is granted here once. IKeyFinish
        // writes that flag only after a 4-second wait, so the count can already be 5 while the
        // flag is still missing.
        if (count == 5) {
            if (!SaveDataUtility.GetBool("クリア鍵ゲット", false)) {
                GetItem.ItemGet("Item_Key_Room1", "アイテムクリア鍵01", true);
                SaveDataUtility.SetBool("クリア鍵ゲット", true);
            }
        }
    }

    protected override IEnumerator IFadeEnd()
    {
        yield return StartCoroutine(base.IFadeEnd());
    }

    //脱出ドアオープン
    protected override void EscapeDoorOpen(bool isfirst = true) {
        StartCoroutine(ClearMove());
    }

    private IEnumerator ClearMove() 
    {
        // Waits half a second, then fades. Inside the fade callback it hides the banner and starts
        // the stage-clear event; the ad step is skipped when no AdManager instance exists.
        yield return CoroutineCommon.Wait(0.5f);
        CameraFade.Trans(1f, 1f, () => 
        {
            //広告を非表示に
            if(Singleton<AdManager>.Instance != null) {
                Singleton<AdManager>.Instance.BannerHide(string.Empty);
            }
            GetUIManager.GetStageClear.EventStart();
        });
    }

    /// <summary>
    /// イベント終了時にアイテムのチェック
    /// </summary>
    public void ItemCheck() 
    {
        if (!SaveDataUtility.GetBool("状態変化", false)) {
            GetItem.ItemuseCheck("アイテムクッキー", false);
        } else {
            GetItem.ItemuseCheck("アイテムボトル", false);
        }
        GetItem.ItemuseCheck("アイテム茶色鍵", true);
        GetItem.ItemuseCheck("アイテムボックス", true);
        GetItem.ItemuseCheck("アイテムキャンディ", true);
        GetItem.ItemuseCheck("アイテムナイフ", true);
        GetItem.ItemuseCheck("アイテムきのこボタン", true);
        GetItem.ItemuseCheck("アイテム栓抜き", true);
        GetItem.ItemuseCheck("アイテム青色鍵", true);
        GetItem.ItemuseCheck("アイテムメモ02", true);
        GetItem.ItemuseCheck("アイテムハンマー", true);
    }

    /// <summary>
    /// Maps the current background name to its parent view by substring, checked top to bottom so
    /// the first match wins. Any name that matches nothing returns to the base view of the current
    /// state.
    /// </summary>
    private void CommonBgBack() 
    {
        //普通の状態
        if (!SaveDataUtility.GetBool("状態変化", false)) {
            if (GetBgObj.GetBgName.Contains("カップ") || GetBgObj.GetBgName.Contains("砂糖")) {
                OnSofaCap();
            } else if (GetBgObj.GetBgName.Contains("緑色ドア")) {
                OnBrownDoor();
            } else if (GetBgObj.GetBgName.Contains("緑ドアボタン")) {
                q03.OnGreenDoor();
            } else if (GetBgObj.GetBgName.Contains("帽子") || GetBgObj.GetBgName.Contains("棚アップ")) {
                OnShelf();
            } else if (GetBgObj.GetBgName.Contains("桃色ドア内")) {
                OnPinkDoor();
            } else{
                Bgmove(false, "ベース", "ベース");
            }
        //小さい状態
        } else {
            // Small-state views step back one level: a name containing 小さい時カップ02 shows 小さい時カップ01,
            // one containing 03 shows 02, and the memo zoom shows 03.
            if (GetBgObj.GetBgName.Contains("小さい時カップ02")) {
                OnS_BaseCup();
            } else if (GetBgObj.GetBgName.Contains("小さい時カップ03")) {
                OnS_Cup01();
            } else if (GetBgObj.GetBgName.Contains("小さい時メモアップ")) {
                OnS_Cup02();
            } else {
                Bgmove(false, "小さい時ベース", "小さい時ベース");
            }
        }
    }
    

    /// <summary>
    /// 絵画を調べる
    /// </summary>
    public void OnArt() {
        q05.OnArtQ05();
        Bgmove(true, "絵画", "絵画");
    }

    /// <summary>
    /// ソファを調べる
    /// </summary>
    public void OnSofaCap() {
        // Hides the cushion on every entry to the sofa view, so a toggle from OnCussion does not
        // carry over between visits.
        bg_sofacussion.IsActive = false;
        Bgmove(true, "ソファ", "ソファ");
    }

    /// <summary>
    /// ケージを調べる
    /// </summary>
    public void OnCage() {
        Bgmove(true, "ケージ", "ケージ01");
    }

    /// <summary>
    /// フラッグを調べる
    /// </summary>
    public void OnFlag() {
        q02.OnFlagQ02();
        Bgmove(true, "フラッグ", "フラッグ");
    }

    /// <summary>
    /// 棚を調べる
    /// </summary>
    public void OnShelf() {
        Bgmove(true, "棚", "棚");
    }

    /// <summary>
    /// きのこ型のオブジェクト
    /// </summary>
    public void OnMashroom() {
        Bgmove(true, "キノコ", "キノコ");
    }

    /// <summary>
    /// 茶色いドアを調べる
    /// </summary>
    public void OnBrownDoor() {
        q01.BrownDoorClose();
        Bgmove(true, "茶色ドア", "茶色ドア");
    }

    /// <summary>
    /// 桃色いドアを調べる
    /// </summary>
    public void OnPinkDoor() {
        q02.OnPinkDoorQ02();
        Bgmove(true, "桃色ドア", "桃色ドア");
    }

    /// <summary>
    /// 青色いドアを調べる
    /// </summary>
    public void OnBlueDoor() {
        q04.BlueDoorClose();
        Bgmove(true, "青色ドア", "青色ドア");
    }

    /// <summary>
    /// カップを調べる
    /// </summary>
    public void OnCap() {
        Bgmove(true, "カップ", "カップ");
    }

    /// <summary>
    /// うさぎを調べる
    /// </summary>
    public void OnUsagi() {
        Bgmove(true, "棚アップ", "棚アップ");
    }

    /// <summary>
    /// 砂糖を調べる
    /// </summary>
    public void OnSugar() {
        Bgmove(true, "砂糖", "砂糖");
    }

    /// <summary>
    /// 帽子を調べる
    /// </summary>
    public void OnHat() {
        // Same reset as the sofa cushion: the hat is hidden on each entry to its view.
        bg_hat.IsActive = false;
        Bgmove(true, "帽子", "帽子");
    }

    /// <summary>
    /// 小さい時の絵を調べる
    /// </summary>
    public void OnS_BaseCup() {
        Bgmove(true, "小さい時カップ", "小さい時カップ01");
    }

    /// <summary>
    /// 小さい時の絵を調べる
    /// </summary>
    public void OnS_Cup01() {
        Bgmove(true, "小さい時カップ", "小さい時カップ02");
    }

    /// <summary>
    /// 小さい時の奥側の絵を見る
    /// </summary>
    public void OnS_Cup02() {
        Bgmove(true, "小さい時カップ", "小さい時カップ03");
    }

    /// <summary>
    /// 青色ドアを開ける
    /// </summary>
    public void OnS_BaseBlueDoor() {
        q04.SBlueDoorClose();
        Bgmove(true, "小さい時青いドア", "小さい時青いドア");
    }

    /// <summary>
    /// クッションのアクティブをオン/オフに
    /// </summary>
    public void OnCussion() {
        // Flips the cushion that OnSofaCap hid; two taps bring it back to its earlier state.
        bg_sofacussion.IsActive = !bg_sofacussion.IsActive;
    }

    /// <summary>
    /// 帽子のアクティブをオン/オフに
    /// </summary>
    public void OnUpHat() {
        bg_hat.IsActive = !bg_hat.IsActive;
    }

    /// <summary>
    /// 黄色ドア
    /// </summary>
    public void YellowDoorOpen() {
        Bgmove(true, "黄色ドア開け", "黄色ドア開け");
    }

    
    

//--------------------------------------------共通関数---------------------------------------------

    /// <summary>
    /// 背景表示を動かす
    /// </summary>
    private void Bgmove(bool isactive, string location, string bgtag) {
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, isactive);
        GetBgObj.ActiveStage(location, bgtag);
    }

    /// <summary>
    /// カードの掃除終了
    /// </summary>
    private void CardFinished() {

        // This ad step, like the one in ClearMove, is skipped when the AdManager singleton is
        // absent.
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }

        GetUIManager.GetOption.IsGomadareActive(true);
    }

    /// <summary>
    /// 掃除終了
    /// </summary>
    private void KeyFinish() {
        StartCoroutine(IKeyFinish());
    }

    /// <summary>
    /// Grants the clear key at once but writes クリア鍵ゲット only after 4 seconds. The effect's end
    /// callback then releases the event lock taken in CardGetCount.
    /// </summary>
    private IEnumerator IKeyFinish() 
    {
        GetItem.ItemGet("Item_Key_Room1", "アイテムクリア鍵01", true);
        yield return CoroutineCommon.Wait(4.0f);
        SaveDataUtility.SetBool("クリア鍵ゲット", true);
        GetEffect.OnEventEnd(() => 
        {
            EventLock(false);
        });
    }

    public void OnUpDrink() {
        UpDrinkCookieSelect("ドリンク選択");
    }

    public void OnUpCookie() {

        UpDrinkCookieSelect("クッキー選択");  
    }

    private void UpDrinkCookieSelect(string uptag) 
    {
        GetUpScreen.Show(uptag);
        // Both toolbar close buttons are hidden while the selection screen is shown.
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
    }

    protected override void GomadareFinished() 
    {
        // After the effect ends, releases the event lock, shows the back button again, refreshes
        // items and checks cards. With five cards held, the card check locks events again and
        // starts the key event straight away.
        GetEffect.OnEventEnd(() => 
        {
            EventLock(false);
            GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            ItemCheck();
            CardGetCount();
        });
    }

    protected override void UpDrinkSelect()
    {
        //ドリンクの状態
        SaveDataUtility.SetBool("状態変化", true);
        Bgmove(false, "小さい時ベース", "小さい時ベース");
        GetItem.ItemuseCheck("アイテムクッキー", true);
        GetItem.ItemuseCheck("アイテムボトル", false);
    }

    protected override void DrinkSelectFinished()
    {
        GetItem.ItemuseCheck("アイテムボトル", false);
    }

    protected override void UpCookieSelect()
    {
        //クッキーの状態
        SaveDataUtility.SetBool("状態変化", false);
        Bgmove(false, "ベース", "ベース");
        GetItem.ItemuseCheck("アイテムクッキー", false);
        GetItem.ItemuseCheck("アイテムボトル", true);

    }

    protected override void CookieSelectFinished()
    {
        GetItem.ItemuseCheck("アイテムクッキー", false);
    }

    /// <summary>
    /// カードが5枚かどうか調べる
    /// </summary>
    public void CardGetCount() {
       int count = SaveDataUtility.GetInt("Room01カード", 0);
        // Only an exact count of 5 starts the key event; IKeyFinish releases the lock taken here.
        if (count == 5) {
            EventLock(true);
            GetEffect.KeyEventStart();
        }
    }

    /// <summary>
    /// カードを取る
    /// </summary>
    public void CardGet() {

        // Reads, increments and writes back the saved card count. Cases 1 to 5 mark slot count−1
        // and play its effect: a stored 2 becomes 3, sets GetCard[2] and runs CardEventStart(2). A
        // count past 5 matches no case but is still saved.
        int count = SaveDataUtility.GetInt("Room01カード", 0);
        count++;
        switch (count) {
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
        SaveDataUtility.SetInt("Room01カード", count);
    }

    /// <summary>
    /// 黄色ドアの攻防
    /// </summary>
    public void OnYellowDoor() {
        // The first tap with the clear key in Session plays the green effect, consumes the key and
        // sets the flag, but does not open the view. Later taps show the open door through
        // YellowDoorOpen.
        if (!SaveDataUtility.GetBool("黄色ドア開けた", false)) {
            if (Session.GetBoolean("アイテムクリア鍵01", false)) {
                q03.GreenEffect();
                GetItem.ItemUsed("アイテムクリア鍵01");
                SaveDataUtility.SetBool("黄色ドア開けた", true);
            }
        } else {
            YellowDoorOpen();
        }
    }

    /// <summary>
    /// Enters EscapeDoorOpen, which leads to the delayed fade and stage clear.
    /// </summary>
    public void OnYellowDoorOpen() {
        EscapeDoorOpen(true);
    }

    

}
