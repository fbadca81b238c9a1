/*
 * Drives room 4. It picks the starting background and usable item from the "状態変化" save flag. It
 * initializes every Room04_QBase child in order and wires the shared back button and card and key
 * effect callbacks. It also handles navigation, drink and cookie state switches, the card count,
 * and the clear door. Card pickups call CardGet, which starts the effect. The effect calls back
 * CardFinished, and GomadareFinished then runs CardGetCount, which starts the key effect after
 * five cards. KeyFinish then grants the clear key.
 */
using UnityEngine;
using System.Collections;
using EscapeSystem;

/// <summary>
/// ルーム４のメイン処理
/// </summary>
public class Room04 : BaseGameManager
{
    #region フィールド
    /// <summary>
    /// Component references filled in IInit; CommonBgBack and OnClearDoor rely on q03, q04 and q05
    /// being present on this object.
    /// </summary>
    BgObjEvent bg_cleardooropen;
    ElraLorBanner banner;
    Room04_01 q01;
    Room04_03 q03;
    Room04_04 q04;
    Room04_05 q05;
    #endregion

    #region メソッド
    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator IInit()
    {
        // Base initialization must complete before background, item and effect lookups below.
        yield return StartCoroutine(base.IInit());

        // False selects the normal-size state with the base view; true selects the small state
        // with its own base view.
        if (!SaveDataUtility.GetBool("状態変化", false))
        {
            SaveDataUtility.SetBool("状態変化", false);
            GetBgObj.ActiveStage("背景", "ベース");
            GetItem.ItemuseCheck("アイテムクッキー", false);
        }
        else
        {
            GetBgObj.ActiveStage("背景", "小さい時ベース");
            GetItem.ItemuseCheck("アイテムボトル02", false);
        }

        banner = GetComponent<ElraLorBanner>();
        q01 = GetComponent<Room04_01>();
        q03 = GetComponent<Room04_03>();
        q04 = GetComponent<Room04_04>();
        q05 = GetComponent<Room04_05>();

        // Children are initialized one at a time, each Init coroutine finishing before the next
        // starts.
        Room04_QBase[] extentions = transform.GetComponentsInChildren<Room04_QBase>();
        for (int i = 0; i < extentions.Length; i++)
        {
            yield return extentions[i].Init(this);
        }

        bg_cleardooropen = GetBgObj.GetBgObjEvent("小さい時ドア", "小さい時ドア開け");

        GetEffect.Init(CardFinished, KeyFinish);

        GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(CommonBgBack);     //各背景用の戻る処理

        // Restores the key when five cards were saved but the key flag was not, such as after
        // leaving during the key effect.
        int count = SaveDataUtility.GetInt("Room04カード", 0);
        if (count == 5 & !SaveDataUtility.GetBool("クリア鍵ゲット", false))
        {
            GetItem.ItemGet("Item_Key_Room4", "アイテムクリア鍵04", true);
            SaveDataUtility.SetBool("クリア鍵ゲット", true);
        }
    }
    protected override IEnumerator IFadeEnd()
    {
        yield return StartCoroutine(base.IFadeEnd());
    }
    /// <summary>
    /// 脱出扉を開ける
    /// </summary>
    protected override void EscapeDoorOpen(bool isfirst = true)
    {
        StartCoroutine(ClearMove());
    }
    /// <summary>
    /// Waits half a second, then fades. During the fade it hides any banner and starts the
    /// stage-clear event.
    /// </summary>
    IEnumerator ClearMove()
    {
        yield return CoroutineCommon.Wait(0.5f);
        CameraFade.Trans(1f, 1f, () =>
        {
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerHide(string.Empty);
            }
            GetUIManager.GetStageClear.EventStart();
        });
    }
    /// <summary>
    /// アイテムチェック
    /// </summary>
    public void ItemCheck()
    {
        if (!SaveDataUtility.GetBool("状態変化", false))
        {
            GetItem.ItemuseCheck("アイテムクッキー", false);
            GetItem.ItemuseCheck("アイテムボトル02", true);
        }
        else
        {
            GetItem.ItemuseCheck("アイテムクッキー", true);
            GetItem.ItemuseCheck("アイテムボトル02", false);
        }
    }
    /// <summary>
    /// Chooses the return view from the current background name and the size state. Names
    /// containing "本" go to the table, and unknown names fall back to the base view with the back
    /// button hidden.
    /// </summary>
    void CommonBgBack()
    {
        if (!SaveDataUtility.GetBool("状態変化", false))
        {
            if (GetBgObj.GetBgName.Contains("本"))
            {
                Bgmove(true, "背景", "テーブル");
            }
            else if (GetBgObj.GetBgName == "帽子" || GetBgObj.GetBgName == "時計ボタン")
            {
                q04.HatBack();
                Bgmove(true, "背景", "時計ベンチ");
            }
            else if (GetBgObj.GetBgName == "時計横")
            {
                q03.ClockSideBack();
                Bgmove(true, "背景", "時計ボタン");
            }
            else if(GetBgObj.GetBgName == "トランペットボタン")
            {
                Bgmove(true, "背景", "トランペット");
            }
            else if(GetBgObj.GetBgName == "帽子アップ")
            {
                Bgmove(true, "背景", "帽子");
            }
            else
            {
                Bgmove(false, "背景", "ベース");
            }
        }
        else
        {
            if (GetBgObj.GetBgName.Contains("小さい時メモ"))
            {
                Bgmove(true, "背景", "小さい時引き出し");
            }
            else if (GetBgObj.GetBgName == "小さい時引き出し")
            {
                q05.DrawerBack();
                Bgmove(true, "背景", "小さい時ベンチ");
            }
            else
            {
                q04.PinkDoorBack();
                Bgmove(false, "背景", "小さい時ベース");
            }
        }
    }
    public void OnTrumpet()
    {
        Bgmove(true, "背景", "トランペット");
    }
    public void OnClockBench()
    {
        Bgmove(true, "背景", "時計ベンチ");
    }
    public void OnTable()
    {
        Bgmove(true, "背景", "テーブル");
    }
    public void OnShelf()
    {
        Bgmove(true, "背景", "棚");
    }
    public void OnPlate()
    {
        Bgmove(true, "背景", "プレート");
    }
    public void OnPond()
    {
        Bgmove(true, "背景", "池");
    }
    public void OnSBench()
    {
        Bgmove(true, "背景", "小さい時ベンチ");
    }
    public void OnSInk()
    {
        Bgmove(true, "背景", "小さい時インク");
    }
    public void OnSShelf()
    {
        Bgmove(true, "背景", "小さい時棚");
    }
    public void OnSDoor()
    {
        Bgmove(true, "背景", "小さい時ドア");
    }
    /// <summary>
    /// Sets back-button visibility and then switches the stage; false is passed when going to a
    /// base view.
    /// </summary>
    void Bgmove(bool isactive,string location, string bgtag)
    {
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, isactive);
        GetBgObj.ActiveStage(location,bgtag);
    }
    //カード取得演出終了時
    void CardFinished()
    {
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.RectangleShow("レクタングル");
        }
        GetUIManager.GetOption.IsGomadareActive(true);
    }
    //鍵取得演出終了時
    void KeyFinish()
    {
        StartCoroutine(IKeyFinish());
    }
    /// <summary>
    /// The key is granted at once, but the saved flag and input unlock wait four seconds and then
    /// the effect's end.
    /// </summary>
    IEnumerator IKeyFinish()
    {
        GetItem.ItemGet("Item_Key_Room4", "アイテムクリア鍵04", true);
        yield return CoroutineCommon.Wait(4f);
        SaveDataUtility.SetBool("クリア鍵ゲット", true);
        GetEffect.OnEventEnd(() =>
        {
            EventLock(false);
        });
    }

    //ごまダレ終了時の処理
    protected override void GomadareFinished()
    {
        GetEffect.OnEventEnd(() =>
        {
            EventLock(false);
            GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            ItemCheck();
            CardGetCount();
        });
    }
    /// <summary>
    /// Switches to the small state and its base view, making only the cookie usable.
    /// </summary>
    protected override void UpDrinkSelect()
    {
        SaveDataUtility.SetBool("状態変化", true);
        Bgmove(false, "背景", "小さい時ベース");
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
    protected override void UpCookieSelect()
    {
        SaveDataUtility.SetBool("状態変化", false);
        Bgmove(false, "背景", "ベース");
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
    /// Hides both close buttons while the up screen is shown.
    /// </summary>
    void UpDrinkCookieSelect(string uptag)
    {
        GetUpScreen.Show(uptag);
        GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);

        GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
    }

    #region カードと鍵の演出
    /// <summary>
    /// カード枚数を確認
    /// </summary>
    public void CardGetCount()
    {
        int cardcount = SaveDataUtility.GetInt("Room04カード", 0);
        if (cardcount == 5)
        {
            EventLock(true);
            GetEffect.KeyEventStart();
        }
    }
    /// <summary>
    /// Increments the saved count and starts the matching card effect. For example, a saved 2
    /// becomes 3 and marks GetCard[2]. Counts above 5 match no case but are still saved.
    /// </summary>
    public void CardGet()
    {
        int cardcount = SaveDataUtility.GetInt("Room04カード", 0);
        cardcount++;
        switch (cardcount)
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
        SaveDataUtility.SetInt("Room04カード", cardcount);
    }
    #endregion

    /// <summary>
    /// The first use with the key in the session plays the clear effect, consumes the key and
    /// records the door as opened. Later taps show the open-door object instead.
    /// </summary>
    public void OnClearDoor()
    {
        if (!SaveDataUtility.GetBool("クリアドア開けた",false))
        {
            if (Session.GetBoolean("アイテムクリア鍵04", false))
            {
                q05.ClearEffect();
                GetItem.ItemUsed("アイテムクリア鍵04");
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
        EscapeDoorOpen();
    }
    #endregion
}
