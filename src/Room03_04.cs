/*
 * Runs a painting's two-stage dial puzzle and the table and ground interactions for one view of
 * room 03. ArtTenkeyCheck compares entries with the first code until "絵画01入力完了" is set, then with
 * the second. A first-code match plays the painting's rotate animation, and that animation's end
 * event opens the drawer and unlocks events. A second-code match shows the painting's mark. Using
 * the towel on the table swaps many objects to their black-table versions, and this is coordinated
 * with Room03_03 through the "グラス取得" and "黒テーブル" flags. The scoop digs the ground in two steps,
 * and the card flag returns the view to the ground stage on the next IInit.
 */
using UnityEngine;
using EscapeSystem;
using System.Collections;
using System.Collections.Generic;

public class Room03_04 : Room03_QBase
{
    /// <summary>
    /// Save-data handles filled in IInit; handlers change their flags and call Save.
    /// </summary>
    SaveDataToObj itemtowel, artmark, tableblack, tableblack02, tableblackcake,
        blackbase, glassblack, card04, card04base, basegrand, grandafter, grandafterbase,
        tablecupblack, cupafterblack, cakeafterblack;

    /// <summary>
    /// Event objects switched only with IsActive and not saved, so IInit restores bg_artcol from
    /// its flag.
    /// </summary>
    IObjEvent bg_drawer, bg_artcol, bg_drawereffect;

    Animator bg_artrota, drawereffect;

    /// <summary>
    /// The first and second dial codes, 2,0,6 and 8,4,7, compared in order.
    /// </summary>
    List<int> answers01 = new List<int>();
    List<int> answers02 = new List<int>();

    public Room03_04()
    {
        answers01.Add(2);
        answers01.Add(0);
        answers01.Add(6);

        answers02.Add(8);
        answers02.Add(4);
        answers02.Add(7);
    }

    /// <summary>
    /// Picks the stage by the flag as it is now; the coroutine sets the flag only after its wait,
    /// and the event lock stops a second entry in between.
    /// </summary>
    private void ReceiveTenkey()
    {
        room03.EventLock(true);
        if (!SaveDataUtility.GetBool("絵画01入力完了", false))
        {
            StartCoroutine(IArt01Ok());
        }
        else
        {
            StartCoroutine(IArt02Ok());
        }
    }

    /// <summary>
    /// Does not unlock events; the unlock comes at the end of IDrawerOpen, which runs after the
    /// rotate animation fires ArtRotaFinished.
    /// </summary>
    private IEnumerator IArt01Ok()
    {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("絵画01入力完了", true);
        bg_artrota.Play("move");
    }

    private IEnumerator IArt02Ok()
    {
        yield return CoroutineCommon.Wait(0.5f);
        SaveDataUtility.SetBool("絵画02入力完了", true);
        bg_artcol.IsActive = true;
        yield return CoroutineCommon.Wait(0.5f);
        artmark.IsRenderer = true;
        artmark.Save();
        room03.EventLock(false);
        room03.ItemCheck();
    }

    /// <summary>
    /// Sets the animator back to "wait", moves to the drawer stage and starts the opening sequence.
    /// </summary>
    void ArtRotaFinished()
    {
        bg_artrota.Play("wait");
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "絵画引き出し");
        StartCoroutine(IDrawerOpen());
    }

    /// <summary>
    /// Waits 0.5 s, then shows the drawer open with its effect, and after 0.8 s more returns to the
    /// painting stage and unlocks events.
    /// </summary>
    private IEnumerator IDrawerOpen()
    {
        yield return CoroutineCommon.Wait(0.5f);
        bg_drawereffect.IsActive = true;
        bg_drawer.IsActive = true;
        yield return CoroutineCommon.Wait(0.8f);
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "絵画");
        room03.EventLock(false);
        room03.ItemCheck();
    }

    protected override IEnumerator IInit(Room03 _room03)
    {
        yield return base.IInit(_room03);
        // Each dial input reports the entered numbers to ArtTenkeyCheck.
        ArtTenkey boxatenkey = room03.GetBgObj.GetBgObjEventComponent<ArtTenkey>("絵画", "絵画マネージャ");
        boxatenkey.Init(ArtTenkeyCheck);

        // セーブデータ取得
        BgObjEvent bg_itemtowel = room03.GetBgObj.GetBgObjEvent("絵画引き出し", "タオル取った後");
        itemtowel = bg_itemtowel.GetSaveData;
        BgObjEvent bg_artmark = room03.GetBgObj.GetBgObjEvent("絵画", "絵画マーク");
        artmark = bg_artmark.GetSaveData;
        BgObjEvent bg_tableblack = room03.GetBgObj.GetBgObjEvent("テーブルアップ", "テーブルアップ黒");
        tableblack = bg_tableblack.GetSaveData;
        BgObjEvent bg_tableblack02 = room03.GetBgObj.GetBgObjEvent("テーブル", "黒テーブル");
        tableblack02 = bg_tableblack02.GetSaveData;
        BgObjEvent bg_glassblack = room03.GetBgObj.GetBgObjEvent("テーブル", "テーブルコップ取った後黒");
        glassblack = bg_glassblack.GetSaveData;
        BgObjEvent bg_tableblackcake = room03.GetBgObj.GetBgObjEvent("ケーキ", "ケーキ黒");
        tableblackcake = bg_tableblackcake.GetSaveData;
        BgObjEvent bg_blackbase = room03.GetBgObj.GetBgObjEvent("ベース", "ベーステーブル黒");
        blackbase = bg_blackbase.GetSaveData;
        BgObjEvent bg_basegrand = room03.GetBgObj.GetBgObjEvent("ベース", "ベース土出現");
        basegrand = bg_basegrand.GetSaveData;
        BgObjEvent bg_grandafter = room03.GetBgObj.GetBgObjEvent("土", "土掘った後");
        grandafter = bg_grandafter.GetSaveData;
        BgObjEvent bg_grandafterbase = room03.GetBgObj.GetBgObjEvent("ベース", "土掘った後ベース");
        grandafterbase = bg_grandafterbase.GetSaveData;
        BgObjEvent bg_tablecupblack = room03.GetBgObj.GetBgObjEvent("テーブルカップ", "テーブルカップ黒");
        tablecupblack = bg_tablecupblack.GetSaveData;
        BgObjEvent bg_cupafterblack = room03.GetBgObj.GetBgObjEvent("テーブルカップ", "黒透明カップ取得後");
        cupafterblack = bg_cupafterblack.GetSaveData;
        BgObjEvent bg_cakeafterblack = room03.GetBgObj.GetBgObjEvent("ケーキ", "ケーキ並び替え後黒");
        cakeafterblack = bg_cakeafterblack.GetSaveData;
        BgObjEvent bg_card04 = room03.GetBgObj.GetBgObjEvent("土", "カード04取った後");
        card04 = bg_card04.GetSaveData;
        BgObjEvent bg_card04base = room03.GetBgObj.GetBgObjEvent("ベース", "カード04取得後ベース");
        card04base = bg_card04base.GetSaveData;
        bg_drawer = room03.GetBgObj.GetBgObjEvent("絵画引き出し", "引き出し開け");
        bg_artrota = room03.GetBgObj.GetBgObjEventComponent<Animator>("絵画", "絵画アニメ");
        bg_artrota.GetComponent<AddEventDelegate>().AddEvent(ArtRotaFinished);
        bg_artcol = room03.GetBgObj.GetBgObjEvent("絵画", "絵画2回入力後");
        bg_drawereffect = room03.GetBgObj.GetBgObjEvent("絵画引き出し", "引き出しエフェクト");
        drawereffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("絵画引き出し", "引き出しエフェクト");
        drawereffect.GetComponent<AddEventDelegate>().AddEvent(DrawerEffectFinished);

        // カード入手時
        if (SaveDataUtility.GetBool("カード04ゲット", false))
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "土");
            SaveDataUtility.SetBool("カード04ゲット", false);
        }

        // bg_artcol is not saved, so a reload shows it again here once the second code is solved.
        if (SaveDataUtility.GetBool("絵画02入力完了", false))
        {
            bg_artcol.IsActive = true;
        }

        yield return null;
    }

    /// <summary>
    /// 引き出しエフェクト終了時
    /// </summary>
    void DrawerEffectFinished()
    {
        bg_drawereffect.IsActive = false;
    }

    /// <summary>
    /// ダイヤルを回して数字を合わせる時
    /// </summary>
    /// <param name="pushedkey">入力された番号リスト</param>
    void ArtTenkeyCheck(List<int> pushedkey)
    {
        // Before the first code is solved, 2,0,6 clears the list and starts the stage, and 2,0,5
        // only clears it; afterwards three entries are compared with 8,4,7, and a match leaves the
        // list as it is.
        if (!SaveDataUtility.GetBool("絵画01入力完了", false))
        {
            if (pushedkey.Count == answers01.Count)
            {
                if (MyExtention.ListEqual(pushedkey, answers01))
                {
                    // 数字が合った時
                    pushedkey.Clear();
                    ReceiveTenkey();
                }
                else
                {
                    // 数字が外れた時
                    pushedkey.Clear();
                }
            }
        }
        else
        {

            if (pushedkey.Count == answers02.Count)
            {
                if (MyExtention.ListEqual(pushedkey, answers02))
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
    }

    public void OnDrawer()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "絵画引き出し");
    }

    public void OnTable()
    {
        room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        room03.GetBgObj.ActiveStage("背景", "テーブルアップ");
    }

    public void OnUpDrawer()
    {
        // The drawer opens only after the first code is solved.
        if (SaveDataUtility.GetBool("絵画01入力完了", false))
        {
            bg_drawer.IsActive = true;
        }
    }

    public void DrawerBack()
    {
        bg_drawer.IsActive = false;
    }

    public void OnTowel()
    {
        GetItem.ItemGet("Item_Towel", "アイテムタオル", true);
        room03.GetUpScreen.Show("アイテムタオル");
        itemtowel.IsRenderer = true;
        itemtowel.IsColl2D = false;
        itemtowel.Save();
    }

    public void OnUpTable()
    {
        // Needs the session flag for "アイテムタオル", and uses up the towel.
        if (Session.GetBoolean("アイテムタオル", false))
        {
            AudioController.Play("Towel");

            GetItem.ItemUsed("アイテムタオル");
            room03.EventLock(true);
            // The fade starts and the collider goes off at once, but tableblack is saved only
            // after ITableBlack's 1.5 s wait, with events locked until then.
            tableblack.GetComponent<TweenAlpha>().PlayForward();
            tableblack.IsColl2D = false;
            tableblack02.IsRenderer = true;
            tableblack02.Save();
            tableblackcake.IsRenderer = true;
            tableblackcake.Save();
            blackbase.IsRenderer = true;
            blackbase.Save();
            tablecupblack.IsRenderer = true;
            tablecupblack.Save();
            cakeafterblack.IsRenderer = true;
            cakeafterblack.Save();
            SaveDataUtility.SetBool("黒テーブル", true);

            // If Room03_03's OnTableGlass has already run, the black-table cup objects are shown
            // here; otherwise that method's CupAfter call covers them.
            if (SaveDataUtility.GetBool("グラス取得", false))
            {
                glassblack.IsRenderer = true;
                glassblack.Save();
                cupafterblack.IsRenderer = true;
                cupafterblack.Save();
            }

            StartCoroutine(ITableBlack());
        }
    }

    private IEnumerator ITableBlack()
    {
        yield return CoroutineCommon.Wait(1.5f);
        tableblack.Save();
        room03.EventLock(false);
        room03.ItemCheck();
    }

    /// <summary>
    /// Shows the same two black-table cup objects as the "グラス取得" branch of OnUpTable.
    /// </summary>
    public void BlackCupGet()
    {
        // 白透明カップ取得時
        glassblack.IsRenderer = true;
        glassblack.Save();
        cupafterblack.IsRenderer = true;
        cupafterblack.Save();
    }

    public void OnGrand()
    {
        // The first dig needs both the second painting code and the scoop flag, and it does not
        // use up the scoop; once "土堀り" is set, taps open the ground stage.
        if (!SaveDataUtility.GetBool("土堀り", false))
        {
            if (SaveDataUtility.GetBool("絵画02入力完了", false)
                && Session.GetBoolean("アイテムスコップ", false))
            {
                AudioController.Play("Scop");

                basegrand.IsRenderer = true;
                basegrand.Save();
                SaveDataUtility.SetBool("土堀り", true);
            }
        }
        else
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "土");
        }
    }

    public void OnGrandCardAfter()
    {
        // カード04獲得判定
        if (!SaveDataUtility.GetBool("土掘った", false))
        {
            if (Session.GetBoolean("アイテムスコップ", false))
            {
                AudioController.Play("Scop");

                GetItem.ItemUsed("アイテムスコップ");
                grandafter.IsRenderer = true;
                grandafter.Save();
                grandafterbase.IsRenderer = true;
                grandafterbase.Save();
                SaveDataUtility.SetBool("土掘った", true);

                room03.ItemCheck();
            }
        }
        else
        {
            room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            room03.GetBgObj.ActiveStage("背景", "扉");
        }
    }

    public void OnCard04()
    {
        // Locks events before CardGet, and turns the ground collider back on after the card is
        // taken; the flag set here sends the next IInit back to the "土" stage.
        room03.EventLock(true);
        card04.IsRenderer = true;
        card04.IsColl2D = false;
        card04.Save();
        card04base.IsRenderer = true;
        card04base.Save();
        grandafter.IsColl2D = true;
        grandafter.Save();
        SaveDataUtility.SetBool("カード04ゲット", true);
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
