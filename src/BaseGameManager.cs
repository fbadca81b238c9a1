/*
 * Runs a scene's lifecycle as a singleton. Start loads the merged scenes, then IInit loads save
 * data and finds and initialises the child managers, then IFadeEnd waits for the camera fade and
 * sets IsInit; Update input and pause handling stay off until that flag is set. The issaveflush
 * flag is shared by OnDestroy, OnApplicationQuit, OnApplicationPause and GameInit, so save data is
 * written once per pause or shutdown and re-armed on resume. EventLock switches collision and
 * toolbar state on the background, close-up screen, text window and item window together.
 * Subclasses override the virtual hooks to add room-specific stage moves, events and drink or
 * cookie handling.
 */
using System;
using EscapeSystem;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameExtention;
using System.Linq;
using System.Collections.Generic;
using EscapeSystem.ObjReference;
using EscapeSystem.ObjReferenceInterface;

/// <summary>
///ゲームコントローラーベースクラス
///</summary>
public class BaseGameManager : Singleton<BaseGameManager>
{
    #region member
    /// <summary>
    ///セーブデータを書き出し済みかどうか
    ///</summary>
    private bool issaveflush;
    #endregion

    #region property
    /// <summary>
    ///初期化中かどうか
    ///</summary>
    public bool IsInit { get; private set; }

    /// <summary>
    ///UIマネージャー取得
    ///</summary>
    public UIManager GetUIManager { get; private set; }

    /// <summary>
    ///カメラコントローラー取得
    ///</summary>
    public CameraController GetCameraCon { get; private set; }

    /// <summary>
    ///入力イベント取得
    ///</summary>
    public InputEventTrigger GetInputEvent { get; private set; }

    /// <summary>
    ///背景オブジェクトマネージャー取得
    ///</summary>
    public BgObjManager GetBgObj { get; private set; }

    /// <summary>
    ///アップ画面マネージャー取得
    ///</summary>
    public UpScreenManager GetUpScreen { get; private set; }

    /// <summary>
    ///アイテムマネージャー取得
    ///</summary>
    public ItemManager GetItem { get; private set; }

    /// <summary>
    /// 共通メソッドライブラリ取得
    /// </summary>
    public CommonMethod GetCommonMethod { get; private set; }

    /// <summary>
    /// 参照リスト群取得
    /// </summary>
    protected ObjReferenceGroup GetObjReference { get; private set; }

    /// <summary>
    ///ポーズ中かどうか
    ///</summary>
    public bool IsPause { get; private set; }

    /// <summary>
    ///クリアしたかどうか
    ///</summary>
    public bool IsCleared { get; protected set; }

    /// <summary>
    ///階段（床下からの脱出用）取得
    ///</summary>
    protected EscapeDoor GetDoor { get; private set; }

    /// <summary>
    ///ドアエフェクト取得
    ///</summary>
    public RoomEffect GetEffect { get; private set; }

    public DrinkCookie GetDrink { get; private set; }
    public DrinkCookie GetCookie { get; private set; }
    #endregion 

    #region unity method

    /// <summary>
    ///破棄時にセーブデータを書き出して後始末
    ///</summary>
    void OnDestroy()
    {
        // Skipped when a pause or quit has already flushed, so the same state is not written
        // twice. Session data is then cleared and unused assets are unloaded as the manager goes
        // away.
        if (!issaveflush)
        {
            SaveDataUtility.Flush();
            issaveflush = true;
        }
        Session.AllDelete();
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    ///シーン読み込み→初期化→フェード終了→バナー表示
    ///</summary>
    IEnumerator Start()
    {
        // The order matters. The merged scenes must exist before IInit looks up the UI scene's
        // root, and IInit must finish before IFadeEnd uses the camera controller and UI manager.
        yield return SceneMerge.LoadScenes();
        yield return StartCoroutine(IInit());
        yield return StartCoroutine(IFadeEnd());

        // Both banners appear only after initialisation and the fade have finished, and only when
        // an AdManager instance exists.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
    }

    /// <summary>
    ///入力更新
    ///</summary>
    protected virtual void Update()
    {
        // Input is polled only after IFadeEnd sets IsInit, so touches during loading or the
        // opening fade are ignored.
        if (!IsInit)
            return;

        GetInputEvent.InputUpdate();
    }

    /// <summary>
    ///ゲーム初期化
    ///</summary>
    protected virtual IEnumerator IInit()
    {
        // セーブデータ読み込み
        SaveDataUtility.Load();
        // Waits one frame after loading save data, before the components below read it in their
        // Init calls.
        yield return null;

        // Each manager is searched among the children, inactive ones included, and initialised
        // only if found. A missing manager leaves its property null; the later steps that use
        // these references, such as GameInit and IFadeEnd, do not check it.
        GetCommonMethod = transform.GetComponentInChildren<CommonMethod>(true);
        if (GetCommonMethod != null)
            GetCommonMethod.Init(Instance);

        GetCameraCon = transform.GetComponentInChildren<CameraController>(true);
        if (GetCameraCon != null)
            GetCameraCon.Init();

        GetBgObj = transform.GetComponentInChildren<BgObjManager>(true);
        if (GetBgObj != null)
            yield return StartCoroutine(GetBgObj.Init());

        // UIシーンからUIルートを取得
        Scene ui_scene = SceneMerge.GetScene(PublicMethod.StringBuild(new object[] { SceneMerge.GetActiveSceneID("Stage", "d2"), "_UI" }));
        // The UI scene name is the result of SceneMerge.GetActiveSceneID("Stage", "d2") followed
        // by "_UI". FirstOrDefault yields null when no root is named "UI Root", and GetUIManager
        // then stays null.
        GameObject uiobj = ui_scene.GetRootGameObjects().Where(obj => obj.name == "UI Root").FirstOrDefault();
        if (uiobj != null)
            GetUIManager = uiobj.GetComponent<UIManager>();

        if (GetUIManager != null)
        {
            GetUIManager.Init(Instance);
            // BgMovedEvent is registered here so subclasses are told when the toolbar moves the
            // background.
            GetUIManager.ToolBar.SetBgMoveDelegate(BgMovedEvent);
        }

        GetUpScreen = transform.GetComponentInChildren<UpScreenManager>(true);
        if (GetUpScreen != null)
            GetUpScreen.Init(Instance);

        GetInputEvent = transform.GetComponentInChildren<InputEventTrigger>(true);
        if (GetInputEvent != null)
            GetInputEvent.Init(Instance);

        GetItem = transform.GetComponentInChildren<ItemManager>(true);
        // ItemUpEvent is passed in as the callback for item close-ups.
        if (GetItem != null)
            GetItem.Init(Instance, ItemUpEvent);

        GetObjReference = transform.GetComponent<ObjReferenceGroup>();
        if (GetObjReference != null)
            GetObjReference.Init(Instance);
        // ObjReferenceGroup.Init has already called Init on each IReference component on its
        // object. The door fetched here has therefore read its settings and registered its
        // animation events.
        GetDoor = GetObjReference != null ? GetObjReference.GetReference<EscapeDoor>() : null;

        // Runs last because it uses the UI manager, the close-up screen and the reference group
        // set up above.
        GameInit();
        yield return null;
    }

    /// <summary>
    ///フェードイン終了
    ///</summary>
    protected virtual IEnumerator IFadeEnd()
    {
        // Releases the fade lock, then waits every frame until CameraFade.IsActive turns false.
        CameraFade.IsFadeLock = false;

        // フェードが終わるまで待つ
        yield return new WaitWhile(() => CameraFade.IsActive);

        // Only after the fade do the background effects and the bottom toolbar switch on. Setting
        // IsInit here enables Update input and pause handling.
        GetCameraCon.GetBgCamera.ImageEffectSwitch();
        GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
        GetUIManager.ToolBar.BottombarActiveSwitch();
        IsInit = true;
    }

    /// <summary>
    ///アプリ終了時にセーブデータを書き出す
    ///</summary>
    void OnApplicationQuit()
    {
        // Uses the same guard as OnDestroy, so a quit followed by destruction writes save data
        // once.
        if (!issaveflush)
        {
            SaveDataUtility.Flush();
            issaveflush = true;
        }
    }

    /// <summary>
    ///アプリ中断・復帰
    ///</summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Pause and resume signals that arrive before initialisation finishes are ignored
        // entirely, so nothing is flushed then.
        if (!IsInit)
            return;

        if (pauseStatus)
        {
            // A repeated pause signal while already paused does nothing.
            if (!IsPause)
            {
                if (!issaveflush)
                {
                    SaveDataUtility.Flush();
                    issaveflush = true;
                }
                IsPause = true;
            }
        }
        else if (IsPause)
        {
            // A resume counts only if a pause was recorded, so a resume with no pause before it
            // shows no ad. Clearing issaveflush lets the next pause or shutdown write again.
            IsPause = false;
            issaveflush = false;

            // 復帰時に全画面広告表示
            if (Singleton<AdInterstitial>.Instance != null)
                Singleton<AdInterstitial>.Instance.FullScreenAdShow();
        }
    }

    /// <summary>
    ///ゲーム固有の初期化
    ///</summary>
    private void GameInit()
    {
        // Returns early when the common method library or the reference group is missing. In that
        // case the effect, the option callback and the drink and cookie choices are never wired.
        if (GetCommonMethod == null || GetObjReference == null)
            return;

        GetEffect = GetComponentInChildren<RoomEffect>();
        // When the option screen reports this event finished, GomadareFinished ends the room
        // effect and then unlocks events.
        GetUIManager.GetOption.SetGomadareFinishEvent(GomadareFinished);

        // The drink and cookie screens share OnDrikCookieNo for the "no" answer and differ only in
        // their "yes" handlers.
        GetDrink = GetUpScreen.GetUpObjComponent<DrinkCookie>("ドリンク選択", string.Empty);
        GetDrink.Init(OnUpDrinkSelect, OnDrikCookieNo);
        GetCookie = GetUpScreen.GetUpObjComponent<DrinkCookie>("クッキー選択", string.Empty);
        GetCookie.Init(OnUpCookieSelect, OnDrikCookieNo);

        issaveflush = false;
    }
    #endregion

    #region public method

    /// <summary>
    ///ステージ左移動
    ///</summary>
    public virtual void StageLeftMove(string bgtag) { }

    /// <summary>
    ///ステージ右移動
    ///</summary>
    public virtual void StageRightMove(string bgtag) { }

    /// <summary>
    ///背景移動後のイベント
    ///</summary>
    protected virtual void BgMovedEvent(string bgtag) { }

    /// <summary>
    ///アイテムアップ時のイベント
    ///</summary>
    protected virtual void ItemUpEvent(string itemuptag) { }

    /// <summary>
    ///アップ画面非表示
    ///</summary>
    public virtual void UpScreenClose()
    {
        GetUpScreen.Close();
    }
    #endregion 

    #region private method

    /// <summary>
    ///オブジェクトアクティヴ切り替え
    ///</summary>
    /// <param name="defaultobj">Defaultobj.</param>
    /// <param name="newobj">Newobj.</param>
    protected void ActiveChange(BgObjEvent defaultobj, BgObjEvent newobj)
    {
        // The default object is deactivated before the new one is activated.
        defaultobj.IsActive = false;
        newobj.IsActive = true;
    }

    /// <summary>
    ///脱出ドアオープン
    ///</summary>
    /// <param name="isfirst">If set to <c>true</c> isfirst.</param>
    protected virtual void EscapeDoorOpen(bool isfirst = true)
    {
        // ツールバーを非表示
        GetUIManager.ToolBar.IsToolBarActive(ToolBarType.All, false);

        //背景オブジェクト操作禁止
        GetBgObj.IsCollLock = true;

        //3Dアクティヴが切れる可能性があるので先に切る
        //3Dカメラを非表示有効にする
        GetCameraCon.GetUpCamera.IsActive = false;

        // The locks above take effect at once, while opening the door runs as a coroutine so an
        // optional escapedoor_event can finish first.
        StartCoroutine(IEscapeDoorOpen(isfirst));
    }

    /// <summary>
    ///脱出ドア内OPEN事前処理
    ///</summary>
    /// <param name="isfirst">If set to <c>true</c> isfirst.</param>
    private IEnumerator IEscapeDoorOpen(bool isfirst)
    {
        // 演出前処理が設定されていたら実行
        if (escapedoor_event != null)
            yield return StartCoroutine(escapedoor_event);

        // 脱出ドアオープンアニメーション
        GetDoor.Open(isfirst);
    }

    /// <summary>
    /// Subclasses can set this to a staging coroutine that runs before the door opens; null skips
    /// it. An IEnumerator can be iterated only once, so each new use needs a fresh instance.
    /// </summary>
    protected IEnumerator escapedoor_event;

    /// <summary>
    ///イベントロック
    ///</summary>
    /// <param name="islock">If set to <c>true</c> islock.</param>
    public void EventLock(ToolBarType toolbar, bool islock)
    {
        // The background is touched only when no close-up is showing. Calling this with a close-up
        // open leaves the background's IsColl as it was.
        if (!GetUpScreen.IsUp)
            GetBgObj.IsColl = islock;   //アップ画面が表示されていない時は背景のロック

        GetUpScreen.IsColl = islock;    //アップ画面のロック

        GetUIManager.GetTextWindow.IsLock = islock; //IsCollを直接弄らずIsLockで制御
        GetUIManager.ToolBar.IsToolBarActive(toolbar, !islock); //ツールバーのロック
        GetItem.IsItemColl(!islock);  //アイテムウィンドウのロック
    }
    /// <summary>
    /// Unlike the other overload, this one leaves the text window alone. It always sets the bottom
    /// toolbar's visibility and the top toolbar's collision, instead of taking a toolbar type.
    /// </summary>
    public void EventLock(bool islock)
    {
        if (!GetUpScreen.IsUp)
            GetBgObj.IsColl = islock;   //アップ画面が表示されていない時は背景のロック

        GetUpScreen.IsColl = islock;    //アップ画面のロック

        GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, !islock);  //下側「とりけす」「戻る」を制御
        GetUIManager.ToolBar.IsToolBarCollActive(ToolBarType.Top, !islock); //上側「歯車」を制御
        GetItem.IsItemColl(!islock);  //アイテムウィンドウのロック
    }

    /// <summary>
    ///アイテムゲット
    ///</summary>
    /// <param name="itemname">Itemname.</param>
    /// <param name="upobjtag">Upobjtag.</param>
    public void ItemGet(string itemname, string upobjtag)
    {
        // The item is added first, then the close-up named by upobjtag is shown.
        GetItem.ItemGet(itemname, upobjtag, true);
        GetUpScreen.Show(upobjtag);
    }

    /// <summary>
    ///テキストウィンドウ表示
    ///</summary>
    /// <param name="leveltag">Leveltag.</param>
    /// <param name="calltag">Calltag.</param>
    public Coroutine TextWindowShow(string leveltag, string calltag)
    {
        // テキストを表示してコルーチンを返す
        return GetUIManager.GetTextWindow.OnShow(leveltag, calltag);
    }

    /// <summary>
    ///テキストウィンドウ表示
    ///</summary>
    /// <param name="leveltag">Leveltag.</param>
    /// <param name="calltag">Calltag.</param>
    /// <param name="issendbutton">If set to <c>true</c> issendbutton.</param>
    public Coroutine TextWindowShow(string leveltag, string calltag, bool issendbutton)
    {
        return GetUIManager.GetTextWindow.OnShow(leveltag, calltag, issendbutton);
    }

    /// <summary>
    ///テキストウィンドウ表示
    ///</summary>
    /// <param name="leveltag">Leveltag.</param>
    /// <param name="calltag">Calltag.</param>
    /// <param name="waittime">Waittime.</param>
    public Coroutine TextWindowShow(string leveltag, string calltag, float waittime)
    {
        // テキストを表示してコルーチンを返す
        return GetUIManager.GetTextWindow.OnShow(leveltag, calltag, waittime);
    }

    /// <summary>
    ///ごまだれ完了
    ///</summary>
    protected virtual void GomadareFinished()
    {
        // Events are unlocked only when the room effect calls back at its end.
        GetEffect.OnEventEnd(() =>
            {
                EventLock(false);
            });
    }

    /// <summary>
    ///ドリンクアップオブジェクト
    ///</summary>
    private void OnUpDrinkSelect()
    {
        // Both "yes" handlers hide the close button, switch the background stage, and then run the
        // shared fade coroutine with their own mid-fade and finish hooks.
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        GetBgObj.ActiveStage("ベース", "ベース");
        StartCoroutine(IDrinkCookieSelectYes(UpDrinkSelect, DrinkSelectFinished));
    }

    /// <summary>
    ///クッキーアップオブジェクト
    ///</summary>
    private void OnUpCookieSelect()
    {
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        // The cookie path uses the "小さい時ベース" stage, where the drink path uses "ベース".
        GetBgObj.ActiveStage("小さい時ベース", "小さい時ベース");
        StartCoroutine(IDrinkCookieSelectYes(UpCookieSelect, CookieSelectFinished));
    }

    /// <summary>
    ///ドリンク選択時の処理
    ///</summary>
    protected virtual void UpDrinkSelect() { }

    /// <summary>
    ///ドリンク選択完了
    ///</summary>
    protected virtual void DrinkSelectFinished() { }
    /// <summary>
    ///クッキー選択時の処理
    ///</summary>
    protected virtual void UpCookieSelect() { }
    /// <summary>
    ///クッキー選択完了
    ///</summary>
    protected virtual void CookieSelectFinished() { }

    /// <summary>
    ///ドリンククッキー選択イベント
    ///</summary>
    /// <param name="fadeevent"></param>
    /// <param name="fadefinishevent"></param>
    /// <returns></returns>
    IEnumerator IDrinkCookieSelectYes(Action fadeevent, Action fadefinishevent)
    {
        AudioController.Play("Drink&Cookie");

        // Locks before closing all close-ups and again afterwards. Once the close-ups are closed,
        // the second call can also reach the background, which the first call skips while a
        // close-up is up.
        EventLock(true);

        GetUpScreen.AllClose(false);

        EventLock(true);

        yield return null;

        // Hides the loading text and selects fade texture 0 before the transition starts.
        CameraFade.IsLoadingTextShow = false;

        //カメラフェード
        CameraFade.SetFadeTexture(0);
        // fadeevent runs inside the Trans callback, so the drink or cookie changes happen during
        // the transition instead of after it.
        yield return CameraFade.Trans(0.5f, 0.25f, () =>
            {
                if (fadeevent != null)
                    fadeevent();
            });
        yield return null;

        // After one more frame, events are unlocked first and the finish hook runs after that.
        EventLock(false);

        if (fadefinishevent != null)
            fadefinishevent();
    }

    /// <summary>
    ///ドリンククッキーNO時の処理
    ///</summary>
    protected virtual void OnDrikCookieNo()
    {
        // The second SetActive argument is false when the current background name contains "ベース"
        // and true otherwise. For example, both "ベース" and "小さい時ベース" take the false branch.
        AudioController.Play("Back");

        // ドリンク＆クッキー選択肢を消す
        // ドリンク＆クッキー視点元画面にガウスかかってたらぼかしを受け与える
        if (GetBgObj.GetBgName.Contains("ベース"))
            GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
        else
            GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

        // 全て閉じる
        GetUpScreen.AllClose(false);
    }
    #endregion
}
