/*
 * Drives one room 5 question: a four-digit padlock, a chair that moves once the lock is open, two
 * heart items, a mallet, a crown and the card they lead to. IInit, run through the base Init,
 * stores Room05 and looks up scene objects by stage and object name, keeping most as SaveDataToObj
 * and the effects as IObjEvent or Animator. The public On* tap handlers switch stages, give or use
 * items, set IsRenderer, IsColl2D or IsActive and call Save. SaveDataUtility flags such as
 * 南京錠入力完了, ハートセット and ハートゲット choose each handler's branch, and timed coroutines bracket effects
 * with EventLock(true) and EventLock(false).
 */
using EscapeSystem;
using GameExtention;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;

/// <summary>
///   Room05_05
///   追加作成したクエスチョン
///   部屋に合わせてプロジェクトにあわせて作成しないといけない
///   シングルトン作成がめんどくさい人は使ってくれてOK
///   ただしイベントを呼んでもらわないといけないから、
///   アタッチしたらルーム５から参照してコルーチンの管理とかをしてもらう
/// </summary>
public class Room05_05 : Room05_QBase
{
    // 中で使うローカル変数に持たせるオブジェクト
    // 管理場所がUnity上とバッティングすると管理が煩雑になるので
    // 必要に応じて使用する
    // クエスチョンが持たせる変数は使用後 protected にして継承して管理する
    private SaveDataToObj cookie;
    /// <summary>
    /// Each of these fields is filled once in IInit from a scene lookup; the handlers below change
    /// its flags and call Save to persist them.
    /// </summary>
    private SaveDataToObj bottle;
    private SaveDataToObj itemheart;

    private SaveDataToObj chiarheart;
    private SaveDataToObj movechair;

    private SaveDataToObj card05;
    private SaveDataToObj keychain;
    private SaveDataToObj heartset;

    private SaveDataToObj chairbase;
    private SaveDataToObj chaircenter;
    private SaveDataToObj chairright;
    private SaveDataToObj chairright02;

    private SaveDataToObj crownheart;
    private SaveDataToObj chainchair;
    private SaveDataToObj chainbase;
    private SaveDataToObj bbasechairmove;
    private SaveDataToObj bbottlechair;
    private SaveDataToObj bottlebase;
    private SaveDataToObj bottlebbase;
    private SaveDataToObj chairheartitem;
    private SaveDataToObj crownright02;
    private SaveDataToObj chairleft02;

    // 中にいれないでそとにもつかんでやる
    /// <summary>
    /// 演出 - カーテン開く
    /// </summary>
    private IObjEvent bg_curtainopen;
    /// <summary>
    /// 演出 - 槌
    /// </summary>
    private IObjEvent bg_mallet;
    /// <summary>
    /// 演出 - ハート
    /// </summary>
    private IObjEvent bg_heart;
    /// <summary>
    /// 演出 - ハート使用
    /// </summary>
    private IObjEvent bg_heartuse;
    /// <summary>
    /// 演出 - クリア
    /// </summary>
    private IObjEvent bg_cleareffect;
    /// <summary>
    /// フラミンゴ終了時
    /// </summary>
    private IObjEvent bg_framingocol;
    /// <summary>
    /// 移動演出 - 椅子
    /// </summary>
    private Animator bg_chairanima;
    /// <summary>
    /// クリア演出
    /// </summary>
    private Animator cleareffect;

    /// <summary>
    /// 南京錠カギ
    /// </summary>
    private List<int> answers;

    /// <summary>
    /// コンストラク
    /// 使用したいwordなど必要なセット
    /// </summary>
    public Room05_05()
    {
        // The expected padlock entry, 7, 1, 9, 4, which KeyCheck hands to ListEqual. Its Count of
        // four is also the length at which KeyCheck starts comparing.
        var temp = new List<int>();
        temp.Add(7);
        temp.Add(1);
        temp.Add(9);
        temp.Add(4);
        answers = temp;
    }

    /// <summary>
    /// 鍵解除時呼んで
    /// </summary>
    private void ReceiveKey()
    {
        // イベント使用中
        room05.EventLock(true);
        // コルーチンでいくら。フラミンゴ外れ演出入り
        StartCoroutine(IKeyOpen());
    }

    /// <summary>
    /// 鍵解除演出
    /// </summary>
    private IEnumerator IKeyOpen()
    {
        // 0.5秒待ち
        yield return CoroutineCommon.Wait(0.5f);

        // ダウンバーのとじるボタン隠し
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        // バックを玉座下にする
        room05.GetBgObj.ActiveStage("背景", "玉座下");

        // 入力完了 セーブデータ作成
        SaveDataUtility.SetBool("南京錠入力完了", true);
        // 0.5秒待ち
        yield return CoroutineCommon.Wait(0.5f);

        // 玉座のフラミンゴ、なくなった鍵をあらわす
        keychain.IsRenderer = true;
        // Every object revealed here is saved right away, so reopening the room keeps this state.
        keychain.Save();
        chainchair.IsRenderer = true;
        chainchair.IsColl2D = false;
        chainchair.Save();
        chainbase.IsRenderer = true;
        chainbase.Save();
        // 玉座の汚れているフラミンゴ
        bg_framingocol.IsActive = true;

        // イベントはおわり
        room05.EventLock(false);
        // アイテムチェック
        room05.ItemCheck();
    }

    /// <summary>
    /// base.IInit must run first because it stores room05, which every lookup below goes through.
    /// </summary>
    protected override IEnumerator IInit(Room05 _room05)
    {
        // 呼び出してね
        yield return base.IInit(_room05);

        // 南京鍵の入力クエスチョンにするなにをするかを入れてあげる
        var key = room05.GetBgObj.GetBgObjEventComponent<KeyInput>("南京錠", "南京錠マネージャ");
        // KeyInput gets KeyCheck as its callback, which receives a List<int> of pressed keys.
        key.Init(KeyCheck);

        // 使うセーブデータとってくる
        var bg_cookie = room05.GetBgObj.GetBgObjEvent("カーテン", "クッキー取得後");
        // Only the save data of these objects is kept; the IObjEvent returned by each lookup is
        // not stored.
        cookie = bg_cookie.GetSaveData;
        var bg_bottle = room05.GetBgObj.GetBgObjEvent("大きい時ボトル", "大きい時ボトルアイテム");
        bottle = bg_bottle.GetSaveData;
        var bg_itemheart = room05.GetBgObj.GetBgObjEvent("大きい時玉座", "大きい時ハートアイテム");
        itemheart = bg_itemheart.GetSaveData;
        var bg_chiarheart = room05.GetBgObj.GetBgObjEvent("玉座", "玉座アイテムハート取得後");
        chiarheart = bg_chiarheart.GetSaveData;
        var bg_movechair = room05.GetBgObj.GetBgObjEvent("大きい時玉座", "大きい時玉座移動02");
        movechair = bg_movechair.GetSaveData;
        var bg_keychain = room05.GetBgObj.GetBgObjEvent("玉座下", "玉座下鎖取った後");
        keychain = bg_keychain.GetSaveData;
        var bg_heartset = room05.GetBgObj.GetBgObjEvent("黒箱", "木槌ハートセット");
        heartset = bg_heartset.GetSaveData;
        var bg_chairbase = room05.GetBgObj.GetBgObjEvent("ベース", "玉座移動後ベース");
        chairbase = bg_chairbase.GetSaveData;
        var bg_chaircenter = room05.GetBgObj.GetBgObjEvent("玉座", "玉座奥ドア");
        chaircenter = bg_chaircenter.GetSaveData;
        var bg_chairright = room05.GetBgObj.GetBgObjEvent("右側02", "玉座右側02");
        chairright = bg_chairright.GetSaveData;
        var bg_chairright01 = room05.GetBgObj.GetBgObjEvent("右側01", "玉座右側01");
        chairright02 = bg_chairright01.GetSaveData;
        var bg_crownheart = room05.GetBgObj.GetBgObjEvent("王冠", "薄いハート使用時");
        crownheart = bg_crownheart.GetSaveData;
        var bg_chainchair = room05.GetBgObj.GetBgObjEvent("玉座", "玉座下鍵外れ");
        chainchair = bg_chainchair.GetSaveData;
        var bg_chainbase = room05.GetBgObj.GetBgObjEvent("ベース", "南京錠解除後");
        chainbase = bg_chainbase.GetSaveData;
        var bg_bbasechairmove = room05.GetBgObj.GetBgObjEvent("大きい時ベース", "大きい時玉座移動");
        bbasechairmove = bg_bbasechairmove.GetSaveData;
        var bg_bbottlechair = room05.GetBgObj.GetBgObjEvent("大きい時ボトル", "大きい時ボトル玉座");
        bbottlechair = bg_bbottlechair.GetSaveData;
        var bg_bottlebase = room05.GetBgObj.GetBgObjEvent("ベース", "ボトル取得後ベース");
        bottlebase = bg_bottlebase.GetSaveData;
        var bg_bottlebbase = room05.GetBgObj.GetBgObjEvent("大きい時ベース", "大きい時ボトルベース");
        bottlebbase = bg_bottlebbase.GetSaveData;
        var bg_chairheartitem = room05.GetBgObj.GetBgObjEvent("玉座", "玉座アイテムハート取得後");
        // Uses the same stage and object pair as the chiarheart lookup.
        chairheartitem = bg_chairheartitem.GetSaveData;
        var bg_crownright02 = room05.GetBgObj.GetBgObjEvent("右側02", "王冠右側02");
        crownright02 = bg_crownright02.GetSaveData;
        var bg_chairleft02 = room05.GetBgObj.GetBgObjEvent("左側02", "左側02椅子移動後");
        chairleft02 = bg_chairleft02.GetSaveData;
        var bg_card05 = room05.GetBgObj.GetBgObjEvent("王冠", "カード05");
        card05 = bg_card05.GetSaveData;

        // 演出 使うオブジェクト
        bg_curtainopen = room05.GetBgObj.GetBgObjEvent("カーテン", "カーテンめくり");
        // Effect objects are kept as IObjEvent so handlers can toggle IsActive without saving
        // anything.
        bg_mallet = room05.GetBgObj.GetBgObjEvent("黒箱", "木槌叩き");
        bg_heart = room05.GetBgObj.GetBgObjEvent("黒箱", "木槌ハート叩き");
        bg_heartuse = room05.GetBgObj.GetBgObjEvent("王冠", "分厚いハート使用時");

        // アニメをいれてあげて、アニメーション終了時のイベントを登録しておく
        bg_chairanima = room05.GetBgObj.GetBgObjEventComponent<Animator>("大きい時玉座", "大きい時玉座アニメ");
        // The chair animator's end event calls ChairFinished, which switches it back to the wait
        // state.
        bg_chairanima.GetComponent<AddEventDelegate>().AddEvent(ChairFinished);
        bg_cleareffect = room05.GetBgObj.GetBgObjEvent("玉座", "クリアドアエフェクト");
        // The clear effect is fetched twice under one pair: as IObjEvent to switch it on and off,
        // and as Animator whose end event calls ClearEffectFinished.
        cleareffect = room05.GetBgObj.GetBgObjEventComponent<Animator>("玉座", "クリアドアエフェクト");
        cleareffect.GetComponent<AddEventDelegate>().AddEvent(ClearEffectFinished);
        // 汚れているフラミンゴとセーブデータの取り出し
        bg_framingocol = room05.GetBgObj.GetBgObjEvent("フラミンゴボタン", "フラミンゴ終了時");
        // 入力済みかどうかを見てあげて入力済みなら汚れを有効にしてあげる
        if (SaveDataUtility.GetBool("南京錠入力完了", false))
        {
            bg_framingocol.IsActive = true;
        }

        yield return null;
    }

    /// <summary>
    /// クリアした時の演出終わり
    /// </summary>
    private void ClearEffectFinished()
    {
        bg_cleareffect.IsActive = false;
    }

    /// <summary>
    /// 開始時に出まわされた数字を受け取とって
    /// 一致する数字が同じかどうかを確認する
    /// </summary>
    /// <param name="pushedkey">押された数字のリスト</param>
    private void KeyCheck(List<int> pushedkey)
    {
        // Lists of any other length are ignored, so nothing happens until four keys are in. A full
        // list goes to ListEqual: on a match ReceiveKey runs, otherwise the list handed in is
        // cleared so entry starts over.
        if (pushedkey.Count == answers.Count)
        {
            if (pushedkey.ListEqual(answers))
            {
                ReceiveKey();
            }
            else
            {
                pushedkey.Clear();
            }
        }
    }

    /// <summary>
    /// 台『大』をタップした時に画面下に大きくした台が出る
    /// </summary>
    public void OnDoorTop()
    {
        // Imageの下から上がってくるバー
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        // こちらが大きい時背景の台
        room05.GetBgObj.ActiveStage("背景", "大きい時ボトル");
    }

    /// <summary>
    /// 玉座下をタップした時に画面下に大きくした玉座下背景が出る
    /// </summary>
    public void OnUnderChair()
    {
        // Imageの下から上がってくるバー
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        // こちらが大きい時背景の玉座下
        room05.GetBgObj.ActiveStage("背景", "玉座下");
    }

    /// <summary>
    /// 大ボトルセットをタップした時に
    /// 画面下に大きくしたボトルセット背景が出る
    /// </summary>
    public void OnBBottle()
    {
        // Imageの下から上がってくるバー
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        // 大きいボトルセット背景を有効にする
        room05.GetBgObj.ActiveStage("背景", "大きい時ボトル");
    }

    /// <summary>
    /// 王冠をタップしたら
    /// 画面下に大きくした王冠背景が出る
    /// </summary>
    public void OnCrown()
    {
        // Imageの下から上がってくるバー
        room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
        // 王冠背景を大きくする
        room05.GetBgObj.ActiveStage("背景", "王冠");
    }

    /// <summary>
    /// 大玉座の下からカーテンを引っ張ったら
    /// カーテンが捲れている背景映像が見えた状態になる
    /// </summary>
    public void OnCurtainUnder()
    {
        // オン
        bg_curtainopen.IsActive = true;
    }

    /// <summary>
    /// カーテンが開ききったら戻ります
    /// </summary>
	public void CurtainUnderBack()
    {
        // オフ
        bg_curtainopen.IsActive = false;
    }

    /// <summary>
    /// 大きくした座布団を左右に動かしたらアニメーションスタート
    /// </summary>
    public void OnBChair()
    {
        // フラミンゴが済んで居なかったら移動できる
        if (!SaveDataUtility.GetBool("南京錠入力完了", false))
        {
            // クリック音
            AudioController.Play("Chair");

            // 動くアニメ
            bg_chairanima.Play("move");
        }
        // フラミンゴが終わったら椅子移動
        else
        {
            // Once the padlock flag is set, the chair move is applied as saved state instead of an
            // animation. Ten objects get their final renderer, collider or active flags, each
            // followed by Save, so the moved layout comes back on the next visit. Before the flag,
            // the move animation plays and ChairFinished returns it to wait, and nothing is saved.
            movechair.IsRenderer = true;
            movechair.IsColl2D = false;
            movechair.Save();
            itemheart.IsActive = true;
            itemheart.Save();
            chairright.IsActive = true;
            chairright.Save();
            chairbase.IsRenderer = true;
            chairbase.Save();
            chaircenter.IsActive = true;
            chaircenter.Save();
            chairright02.IsRenderer = true;
            chairright02.Save();
            bbasechairmove.IsRenderer = true;
            bbasechairmove.Save();
            bbottlechair.IsRenderer = true;
            bbottlechair.Save();
            // This turns the heart item's collider on; OnItemHeart switches it off again after the
            // heart is taken.
            chairheartitem.IsColl2D = true;
            chairheartitem.Save();
            chairleft02.IsRenderer = true;
            chairleft02.Save();
        }
    }

    /// <summary>
    /// 座布団が動き終わったら
    /// 待機アニメーションにする
    /// </summary>
    private void ChairFinished()
    {
        // 待機状態
        bg_chairanima.Play("wait");
    }

    /// <summary>
    /// 南京錠をタップしたらダウンバーが下からのぼってくる
    /// </summary>
    public void OnKey()
    {
        // Once the padlock is solved the tap does nothing, so the enlarged lock view cannot be
        // reopened.
        if (!SaveDataUtility.GetBool("南京錠入力完了", false))
        {
            // Imageの下から上がってくるバー
            room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
            // 大きくした南京錠の背景が出る
            room05.GetBgObj.ActiveStage("背景", "南京錠");
        }
    }

    /// <summary>
    /// 玉座前ドア奥のパーツ
    /// </summary>
    public void OnItemHeart()
    {
        // Gives Item_Heart1 under the session key アイテムハート01, which OnBlackBoxHeartSet and
        // OnUpCrown check before using it.
        GetItem.ItemGet("Item_Heart1", "アイテムハート01", true);
        room05.GetUpScreen.Show("アイテムハート01");

        // The pickup spot is switched off and the taken state shown, with each change saved; this
        // handler checks no flag of its own.
        itemheart.IsActive = false;
        itemheart.Save();
        chiarheart.IsRenderer = true;
        chiarheart.Save();
        chairheartitem.IsRenderer = true;
        chairheartitem.IsColl2D = false;
        chairheartitem.Save();

        room05.ItemCheck();
    }

    /// <summary>
    /// 黒箱にアイテムセット
    /// </summary>
    public void OnBlackBoxHeartSet()
    {
        // Runs once: after ハートセット is stored, further taps are ignored. Without アイテムハート01 in the
        // session, nothing is used or set.
        if (!SaveDataUtility.GetBool("ハートセット", false))
        {
            if (Session.GetBoolean("アイテムハート01", false))
            {
                GetItem.ItemUsed("アイテムハート01");

                heartset.IsRenderer = true;
                heartset.IsColl2D = false;
                heartset.Save();
                SaveDataUtility.SetBool("ハートセット", true);

                room05.ItemCheck();
            }
        }
    }

    /// <summary>
    /// 木槌叩く
    /// </summary>
    public void OnMallet()
    {
        // パーツ入手済みかチェック
        if (SaveDataUtility.GetBool("パーツゲット", false))
        {
            // The hammer works only after パーツゲット is set. The sound, EventLock(true) and the mallet
            // effect start together, and IMalletAfter ends them.
            AudioController.Play("Hammer");
            // イベント使用中
            room05.EventLock(true);
            bg_mallet.IsActive = true;

            // ハートを入れていて、ハートがまだ未取得の時だけ
            if (SaveDataUtility.GetBool("ハートセット", false) && !SaveDataUtility.GetBool("ハートゲット", false))
            {
                // The heart effect shows only while a heart is set and not yet taken. For example,
                // the first hit after OnBlackBoxHeartSet shows both effects, and later hits show
                // only the mallet.
                bg_heart.IsActive = true;
            }
            room05.ItemCheck();
            StartCoroutine(IMalletAfter());
        }
    }

    /// <summary>
    /// 叩き演出後
    /// ハートが出てくるなら出す
    /// </summary>
    private IEnumerator IMalletAfter()
    {
        // 0.5秒待ち
        yield return CoroutineCommon.Wait(0.5f);
        // After half a second the same flag test runs again. If it still holds, the heart effect
        // ends, Item_Heart2 is given, the set heart is hidden and saved, and ハートゲット is stored so
        // later hits skip this block.
        bg_mallet.IsActive = false;

        if (SaveDataUtility.GetBool("ハートセット", false) && !SaveDataUtility.GetBool("ハートゲット", false))
        {
            bg_heart.IsActive = false;
            GetItem.ItemGet("Item_Heart2", "アイテムハート02", true);
            room05.GetUpScreen.Show("アイテムハート02");

            // 表示を切る
            heartset.IsRenderer = false;
            heartset.Save();
            // アイテム取得してる判別用
            SaveDataUtility.SetBool("ハートゲット", true);
        }

        // イベント使用中
        room05.EventLock(false);
        // This runs on both paths, after the lock taken in OnMallet has been released.
        room05.ItemCheck();
    }

    /// <summary>
    /// ハートを王冠につけるイベント
    /// </summary>
    public void OnUpCrown()
    {
        // アイテム02の方を使用したら正解
        if (Session.GetBoolean("アイテムハート02"))
        {
            // 王冠につける
            GetItem.ItemUsed("アイテムハート02");
            // 王冠にハートをつける演出入る
            crownheart.IsRenderer = true;
            // アイテムハート02 is checked before 01, so a player holding both always completes the crown
            // and never sees the miss effect.
            crownheart.Save();
            // 右側の見えるの王冠の側面
            crownright02.IsRenderer = true;
            crownright02.Save();
            // トランプ演出
            card05.GetComponent<TweenAlpha>().PlayForward();
            // The card is faded in first; ICardTween sets and saves its collider flag a second
            // later.
            StartCoroutine(ICardTween());
        }
        // 01を使用したら作れない状態
        else if (Session.GetBoolean("アイテムハート01", false) == true)
        {
            // イベントに入る
            room05.EventLock(true);
            // アイテム01を消費
            GetItem.ItemUsed("アイテムハート01");
            // アイテムを使う演出
            bg_heartuse.IsActive = true;
            // 一秒待ち 
            StartCoroutine(IHeartMiss());
        }
    }

    /// <summary>
    /// アイテムの使う演出一秒後のコルーチン
    /// </summary>
    private IEnumerator IHeartMiss()
    {
        // 一秒演出見せる
        yield return CoroutineCommon.Wait(1f);
        // 終了
        room05.EventLock(false);
        // アイテムの使ったから戻す
        GetItem.ItemGet("Item_Heart1", "アイテムハート01", true);
        // アイテムしてしたてめんがうごく
        room05.GetUpScreen.Show("アイテムハート01");
        // IHeartMiss gives アイテムハート01 back after the one-second effect, so using the wrong heart
        // costs nothing. The lock taken in OnUpCrown is released before the item returns.
        bg_heartuse.IsActive = false;
        room05.ItemCheck();
    }

    /// <summary>
    /// カード演出
    /// </summary>
    private IEnumerator ICardTween()
    {
        yield return CoroutineCommon.Wait(1f);
        // Only the collider flag is saved here; the fade played by TweenAlpha is not saved by this
        // class.
        card05.IsColl2D = true;
        card05.Save();
    }

    /// <summary>
    /// ボトルをタップしてアイテムを得た時
    /// </summary>
    public void OnBottle()
    {
        // Gives Item_Botle2 and stores ボトルゲット. The bottle, the bottle set and its enlarged view
        // each get their taken state saved.
        GetItem.ItemGet("Item_Botle2", "アイテムボトル02", true);
        room05.GetUpScreen.Show("アイテムボトル02");

        // ボトルはもう存在しない
        bottle.IsRenderer = true;
        bottle.IsColl2D = false;
        bottle.Save();
        // ボトルセットの表示を初期状態に戻す
        bottlebase.IsRenderer = true;
        bottlebase.Save();
        // ボトルセット大きくした背景
        bottlebbase.IsRenderer = true;
        bottlebbase.Save();
        SaveDataUtility.SetBool("ボトルゲット", true);
        room05.ItemCheck();
    }

    /// <summary>
    /// クッキーゲット - カーテンめくったところ
    /// </summary>
    public void OnCookie()
    {
        // Follows the same pattern as OnBottle but stores no SaveDataUtility flag of its own.
        GetItem.ItemGet("Item_Cookie", "アイテムクッキー", true);
        room05.GetUpScreen.Show("アイテムクッキー");
        // クッキー消す
        cookie.IsRenderer = true;
        cookie.IsColl2D = false;
        cookie.Save();
        room05.ItemCheck();
    }

    /// <summary>
    /// クリア演出在り
    /// </summary>
    public void ClearEffect()
    {
        // クリア演出フラグ
        bg_cleareffect.IsActive = true;
    }

    /// <summary>
    /// 丸ごとカード05ゲット
    /// </summary>
    public void OnCard05()
    {
        // イベントロックして
        room05.EventLock(true);
        // 消す
        card05.IsRenderer = false;
        // The card's renderer and collider flags are switched off and saved, then room05.CardGet
        // runs and the カード05ゲット flag is stored.
        card05.IsColl2D = false;
        card05.Save();
        room05.CardGet();
        SaveDataUtility.SetBool("カード05ゲット", true);
        room05.ItemCheck();
    }

    /// <summary>
    /// インタースティシャル広告表示
    /// </summary>
    private void GomadareFinished()
    {
        // Shows an interstitial only when an AdInterstitial singleton exists.
        if (Singleton<AdInterstitial>.Instance != null)
        {
            Singleton<AdInterstitial>.Instance.InterstitialShow();
        }
    }
}
