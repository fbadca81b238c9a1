/*
 * Runs one room's puzzles: a black box that opens when three dial inputs match a fixed answer, and
 * a red box that opens once a spade item is set on a playing-card soldier. It also lets three
 * cards on the up screen be dragged inside a rectangle, and combines two dirty cards into a third.
 * IInit looks up every scene object once and wires the black box input and both effect animators
 * to this class. The tap handlers then read and write save flags and object states, and timed
 * coroutines hold the room's event lock while a box opens. Flags written by one handler gate
 * others: setting the spade enables the opened red box, and taking the second card enables the
 * brush.
 */
using EscapeSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
// 13部屋目　黒箱、赤箱
public class Room05_02 : Room05_QBase
{
	// バックのオブジェクト
	private SaveDataToObj dirtcard01;       // カード１
	/// <summary>
	/// Persisted handles for background objects; each tap handler below sets IsRenderer and
	/// IsColl2D on one of them and then calls Save, so the taken or shown state is stored rather
	/// than only changed on screen.
	/// </summary>
	private SaveDataToObj dirtcard02;       // カード２
	private SaveDataToObj itemspade;        // スペードアイテム
	private SaveDataToObj spadeparts;       // スペードのパーツ
	private SaveDataToObj itemblush;        // 筆（赤いほう）のアイテム
	private SaveDataToObj trumpmanparts;    // トランプ兵のパーツ
	private SaveDataToObj card02;           // カード２枚目

	/// <summary>
	/// Objects switched live through IsActive or IsColl; of these, only bg_blackboxtap's collider
	/// is restored from a saved flag in IInit.
	/// </summary>
	private IObjEvent bg_blackbox;          // 黒箱（クリック可能状態）
	private IObjEvent bg_blackboxtap;       // 黒箱（クリック不能状態）
	private IObjEvent bg_redbox;            // 赤箱（クリック可能状態）
	private IObjEvent up_card01;            // カード（移動）
	private IObjEvent up_card02;            // 下（カード）
	private IObjEvent up_card03;            // 底辺（カード）
	private IObjEvent up_target;            // 隠し画像

	private IObjEvent bg_blackeffect;       // 黒箱開くエフェクト
	private IObjEvent bg_redeffect;        // 赤箱開くエフェクト
	/// <summary>
	/// Animators kept only to reach their AddEventDelegate, so the matching effect object can be
	/// hidden when its callback fires.
	/// </summary>
	private Animator blackeffect;
	private Animator redeffect;

	// 回答
	private List<int> answers = new List<int>() { 8, 6, 9 };
	/// <summary>
	/// All three lists are filled in IInit with the same child transforms, so the three cards share
	/// one set of bounds. The drag code reads index 0 as the top y, 1 as the left x, 2 as the
	/// bottom y and 3 as the right x, so the list needs at least four entries.
	/// </summary>
	private List<Transform> targets01 = new List<Transform>();
	private List<Transform> targets02 = new List<Transform>();
	private List<Transform> targets03 = new List<Transform>();

	Vector3 tappoint;
	/// <summary>
	/// Offset from the tap point to the card's position at grab time. It is added to each later tap
	/// point so the card keeps its distance from the finger instead of jumping. Example: card at
	/// (2, 1) and tap at (1.5, 1) give an offset of (0.5, 0); a later tap at (1, 1) puts the card
	/// at (1.5, 1).
	/// </summary>
	private Vector3 offset;
	/// <summary>
	/// Shared by all three cards, so only one card can be dragged at a time; the On handlers set it
	/// and any Release handler clears it.
	/// </summary>
	private bool isdrag;


	// ブラックボックスからフラグを受け取る
	private void ReceiveBlackBox()
	{
		// The lock stays on until IBlackBoxOpen finishes about 1.3 seconds later, so no other tap
		// runs while the box opens.
		room05.EventLock(true);
		StartCoroutine(IBlackBoxOpen());
	}

	private IEnumerator IBlackBoxOpen()
	{
		yield return CoroutineCommon.Wait(0.5f);
		// The flag is saved before the animation starts, so IInit can re-enable the tap collider
		// on the next load.
		EscapeSystem.SaveDataUtility.SetBool("黒箱入力完了", true); // 黒箱完了フラグを保存
		// 黒箱開くアニメーションのオン
		bg_blackeffect.IsActive = true;
		// アニメーション後のオブジェクトのオン
		bg_blackbox.IsActive = true;
		// The opened box becomes tappable only from here; IInit restores this collider from the
		// flag saved above.
		bg_blackboxtap.IsColl = true; // 当たり判定をオン

		yield return CoroutineCommon.Wait(0.8f); // アニメの終わりを待つ

		room05.EventLock(false); //ロック解除
		room05.ItemCheck(); // アイテムチェック
	}

	protected override IEnumerator IInit(Room05 _room05)
	{
		// The base setup runs before any lookup through room05 below.
		yield return base.IInit(_room05);

		// BlackBoxCheck is registered as the callback that receives the black box's list of pushed
		// keys.
		BlackBoxInput black = room05.GetBgObj.GetBgObjEventComponent<BlackBoxInput>("黒箱", "黒箱マネージャ");
		black.Init(BlackBoxCheck);

		// オブジェクトの取得
		BgObjEvent bg_dirtcard01 = room05.GetBgObj.GetBgObjEvent("右側01", "カード869右01");
		// Each lookup pairs two names and keeps only the object's save-data handle for the tap
		// handlers.
		dirtcard01 = bg_dirtcard01.GetSaveData;
		BgObjEvent bg_dirtcard02 = room05.GetBgObj.GetBgObjEvent("左側02", "カード869後");
		dirtcard02 = bg_dirtcard02.GetSaveData;

		BgObjEvent bg_itemspade = room05.GetBgObj.GetBgObjEvent("黒箱", "アイテムスペード");
		itemspade = bg_itemspade.GetSaveData;
		BgObjEvent bg_spadeparts = room05.GetBgObj.GetBgObjEvent("ベース", "スペードベース");
		spadeparts = bg_spadeparts.GetSaveData;
		BgObjEvent bg_trumpmanparts = room05.GetBgObj.GetBgObjEvent("右側01", "トランプ兵パーツ");
		trumpmanparts = bg_trumpmanparts.GetSaveData;
		BgObjEvent bg_itemblush = room05.GetBgObj.GetBgObjEvent("赤箱", "筆取得後");
		itemblush = bg_itemblush.GetSaveData;
		BgObjEvent bg_card02 = room05.GetBgObj.GetBgObjEvent("赤箱", "カード02取得後");
		card02 = bg_card02.GetSaveData;

		// These are kept as event objects because they are toggled with IsActive or IsColl instead
		// of being saved.
		bg_blackbox = room05.GetBgObj.GetBgObjEvent("黒箱", "黒箱開け");
		bg_blackboxtap = room05.GetBgObj.GetBgObjEvent("黒箱", "黒箱開けタップ");
		bg_redbox = room05.GetBgObj.GetBgObjEvent("赤箱", "赤箱開け");

		up_card01 = room05.GetUpScreen.GetUpObjEvent("アイテムカード03", "カード01");
		up_target = room05.GetUpScreen.GetUpObjEvent("アイテムカード03", "ターゲット");
		up_card02 = room05.GetUpScreen.GetUpObjEvent("アイテムカード03", "カード02");
		up_card03 = room05.GetUpScreen.GetUpObjEvent("アイテムカード03", "カード03");

		bg_blackeffect = room05.GetBgObj.GetBgObjEvent("黒箱", "黒箱エフェクト");
		bg_redeffect = room05.GetBgObj.GetBgObjEvent("赤箱", "赤箱エフェクト");

		// エフェクト終わった後の処理
		blackeffect = room05.GetBgObj.GetBgObjEventComponent<Animator>("黒箱", "黒箱エフェクト");
		// BlackEffectFinished is attached to the effect's AddEventDelegate, so the effect object
		// is hidden again when that callback fires instead of staying active after IBlackBoxOpen
		// turns it on.
		blackeffect.GetComponent<AddEventDelegate>().AddEvent(BlackEffectFinished);

		redeffect = room05.GetBgObj.GetBgObjEventComponent<Animator>("赤箱", "赤箱エフェクト");
		redeffect.GetComponent<AddEventDelegate>().AddEvent(RedEffectFinished);

		// 子要素の取得
		List<Transform> temps = up_target.GetTransform.GetAllChildren<Transform>(true);
		for (int i = 0; i < temps.Count; i++)
		{
			targets01.Add(temps[i]);
			targets02.Add(temps[i]);
			targets03.Add(temps[i]);
		}

		// 入力が終わっていたらくりっくできるようにする
		if (EscapeSystem.SaveDataUtility.GetBool("黒箱入力完了", false))
		{
			// Restores the tappable opened box on a later load, because IBlackBoxOpen, the only
			// other place that sets it, runs only after a correct answer.
			bg_blackboxtap.IsColl = true;
		}

		yield return null;
	}

	// 黒箱エフェクト終了後
	void BlackEffectFinished()
	{
		bg_blackeffect.IsActive = false;
	}

	// 赤箱エフェクト終了後
	void RedEffectFinished()
	{
		bg_redeffect.IsActive = false;
	}

	// 黒箱ノブ回答
	private void BlackBoxCheck(List<int> pushedkey)
	{
		// answers holds three values, so checking starts only once three keys are in; a shorter
		// list is left alone so input keeps collecting. A full list that differs is cleared in
		// place, which empties the caller's own list, so the next key starts a new attempt.
		// Example: 8, 6, 9 opens the box, while 8, 9, 6 is cleared.
		if (pushedkey.Count == answers.Count) //  解答数とプレイヤーが入力した数が同じ場合
		{
			if (pushedkey.ListEqual(answers)) // 一致していた場合
			{
				// 正解した時の処理を呼ぶ
				ReceiveBlackBox();
			}
			else
			{
				// リストを空にして開店１回目からやり直し
				pushedkey.Clear();
			}
		}
	}

	// 黒板上カード（左）ドラッグ操作
	public void OnUpCard01()
	{
		// A second grab is ignored while any card is being dragged.
		if (isdrag)
		{
			return;
		}
		tappoint = InputEventTrigger.UpTapPoint;
		offset = up_card01.GetTransform.position - tappoint;
		isdrag = true;
		// The other two cards lose their colliders during the drag, so they can't be grabbed while
		// this card moves.
		up_card02.IsColl = false;
		up_card03.IsColl = false;
	}

	public void DrugUpCard01()
	{
		if (!isdrag)
		{
			return;
		}
		Vector3 tapPosition = up_card01.GetTransform.position;
		Vector3 cursorpoint = InputEventTrigger.UpTapPoint;
		cursorpoint += offset;
		// Keeps the card's own depth so the tap point's z does not shift it.
		cursorpoint.z = tapPosition.z;

		// Clamps into the rectangle from the target children. The x edges are checked first, and y
		// is fixed within the same branch; the y edges are checked only when x was inside. Example
		// with left -2, right 2, top 3 and bottom -3: (-2.5, 5) becomes (-2, 3), (0, -4) becomes
		// (0, -3), and (1, 1) is unchanged.
		if (cursorpoint.x <= targets01[1].position.x)
		{
			cursorpoint.x = targets01[1].position.x;

			if (cursorpoint.y >= targets01[0].position.y)
			{
				cursorpoint.y = targets01[0].position.y;
			}
			else if (cursorpoint.y <= targets01[2].position.y)
			{
				cursorpoint.y = targets01[2].position.y;
			}
		}
		else if (cursorpoint.x >= targets01[3].position.x)
		{
			cursorpoint.x = targets01[3].position.x;

			if (cursorpoint.y >= targets01[0].position.y)
			{
				cursorpoint.y = targets01[0].position.y;
			}
			else if (cursorpoint.y <= targets01[2].position.y)
			{
				cursorpoint.y = targets01[2].position.y;
			}
		}
		else if (cursorpoint.y >= targets01[0].position.y)
		{
			cursorpoint.y = targets01[0].position.y;

			if (cursorpoint.x <= targets01[1].position.x)
			{
				cursorpoint.x = targets01[1].position.x;
			}
			else if (cursorpoint.x >= targets01[3].position.x)
			{
				cursorpoint.x = targets01[3].position.x;
			}
		}
		else if (cursorpoint.y <= targets01[2].position.y)
		{
			cursorpoint.y = targets01[2].position.y;

			if (cursorpoint.x <= targets01[1].position.x)
			{
				cursorpoint.x = targets01[1].position.x;
			}
			else if (cursorpoint.x >= targets01[3].position.x)
			{
				cursorpoint.x = targets01[3].position.x;
			}
		}
		// The clamped point is applied on every drag event, so the card never leaves the bounds.
		up_card01.GetTransform.position = cursorpoint;
	}

	public void ReleaseUpCard01()
	{
		// Frees isdrag for the next grab and gives the other two cards their colliders back.
		isdrag = false;
		up_card02.IsColl = true;
		up_card03.IsColl = true;
	}

	// 黒板上カード（下）ドラッグ操作
	public void OnUpCard02()
	{
		// Same grab logic as card 1, but it moves the lower card and disables cards 1 and 3.
		if (isdrag)
		{
			return;
		}
		tappoint = InputEventTrigger.UpTapPoint;
		offset = up_card02.GetTransform.position - tappoint;
		isdrag = true;
		up_card01.IsColl = false;
		up_card03.IsColl = false;
	}


	public void DrugUpCard02()
	{
		if (!isdrag)
		{
			return;
		}
		Vector3 tapPosition = up_card02.GetTransform.position;
		Vector3 cursorpoint = InputEventTrigger.UpTapPoint;
		cursorpoint += offset;
		cursorpoint.z = tapPosition.z;

		// Same clamp as card 1; targets02 holds the same transforms, so the bounds are identical.
		if (cursorpoint.x <= targets02[1].position.x)
		{
			cursorpoint.x = targets02[1].position.x;

			if (cursorpoint.y >= targets02[0].position.y)
			{
				cursorpoint.y = targets02[0].position.y;
			}
			else if (cursorpoint.y <= targets02[2].position.y)
			{
				cursorpoint.y = targets02[2].position.y;
			}
		}
		else if (cursorpoint.x >= targets02[3].position.x)
		{
			cursorpoint.x = targets02[3].position.x;

			if (cursorpoint.y >= targets02[0].position.y)
			{
				cursorpoint.y = targets02[0].position.y;
			}
			else if (cursorpoint.y <= targets02[2].position.y)
			{
				cursorpoint.y = targets02[2].position.y;
			}
		}
		else if (cursorpoint.y >= targets02[0].position.y)
		{
			cursorpoint.y = targets02[0].position.y;

			if (cursorpoint.x <= targets02[1].position.x)
			{
				cursorpoint.x = targets02[1].position.x;
			}
			else if (cursorpoint.x >= targets02[3].position.x)
			{
				cursorpoint.x = targets02[3].position.x;
			}
		}
		else if (cursorpoint.y <= targets02[2].position.y)
		{
			cursorpoint.y = targets02[2].position.y;

			if (cursorpoint.x <= targets02[1].position.x)
			{
				cursorpoint.x = targets02[1].position.x;
			}
			else if (cursorpoint.x >= targets02[3].position.x)
			{
				cursorpoint.x = targets02[3].position.x;
			}
		}
		up_card02.GetTransform.position = cursorpoint;
	}

	public void ReleaseUpCard02()
	{
		isdrag = false;
		up_card01.IsColl = true;
		up_card03.IsColl = true;
	}

	// 黒板上カード（底辺）ドラッグ操作
	public void OnUpCard03()
	{
		// Same grab logic again, for the bottom card with cards 1 and 2 disabled.
		if (isdrag)
		{
			return;
		}
		tappoint = InputEventTrigger.UpTapPoint;
		offset = up_card03.GetTransform.position - tappoint;
		isdrag = true;
		up_card01.IsColl = false;
		up_card02.IsColl = false;
	}


	public void DrugUpCard03()
	{
		if (!isdrag)
		{
			return;
		}
		Vector3 tapPosition = up_card03.GetTransform.position;
		Vector3 cursorpoint = InputEventTrigger.UpTapPoint;
		cursorpoint += offset;
		cursorpoint.z = tapPosition.z;

		// Same clamp, same bounds.
		if (cursorpoint.x <= targets03[1].position.x)
		{
			cursorpoint.x = targets03[1].position.x;

			if (cursorpoint.y >= targets03[0].position.y)
			{
				cursorpoint.y = targets03[0].position.y;
			}
			else if (cursorpoint.y <= targets03[2].position.y)
			{
				cursorpoint.y = targets03[2].position.y;
			}
		}
		else if (cursorpoint.x >= targets03[3].position.x)
		{
			cursorpoint.x = targets03[3].position.x;

			if (cursorpoint.y >= targets03[0].position.y)
			{
				cursorpoint.y = targets03[0].position.y;
			}
			else if (cursorpoint.y <= targets03[2].position.y)
			{
				cursorpoint.y = targets03[2].position.y;
			}
		}
		else if (cursorpoint.y >= targets03[0].position.y)
		{
			cursorpoint.y = targets03[0].position.y;

			if (cursorpoint.x <= targets03[1].position.x)
			{
				cursorpoint.x = targets03[1].position.x;
			}
			else if (cursorpoint.x >= targets03[3].position.x)
			{
				cursorpoint.x = targets03[3].position.x;
			}
		}
		else if (cursorpoint.y <= targets03[2].position.y)
		{
			cursorpoint.y = targets03[2].position.y;

			if (cursorpoint.x <= targets03[1].position.x)
			{
				cursorpoint.x = targets03[1].position.x;
			}
			else if (cursorpoint.x >= targets03[3].position.x)
			{
				cursorpoint.x = targets03[3].position.x;
			}
		}
		up_card03.GetTransform.position = cursorpoint;
	}

	public void ReleaseUpCard03()
	{
		// Ends the bottom card's drag and re-enables cards 1 and 2.
		isdrag = false;
		up_card01.IsColl = true;
		up_card02.IsColl = true;
	}

	// 黒箱ターゲット左
	public void OnLeftBlackBox()
	{
		EscapeSystem.SaveDataUtility.SetBool("真ん中", false); // 左が一番取りやすいようにしておく
		// The opened-box object is hidden before switching to the black box stage.
		bg_blackbox.IsActive = false;
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "黒箱");
	}

	// 黒箱ターゲット真ん中
	public void OnCenterBlackBox()
	{
		// Same as the left target, but the flag is saved as true.
		EscapeSystem.SaveDataUtility.SetBool("真ん中", true);
		bg_blackbox.IsActive = false;
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "黒箱");
	}

	// 赤箱ターゲット右
	public void OnRightRedBox()
	{
		// Unlike the black box targets, the opened red box is not hidden here.
		EscapeSystem.SaveDataUtility.SetBool("真ん中", false);
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "赤箱");
	}

	// 赤箱ターゲット真ん中
	public void OnCenterRedBox()
	{
		EscapeSystem.SaveDataUtility.SetBool("真ん中", true);
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "赤箱");
	}

	// カード右01タップ
	public void OnRightDirtCard()
	{
		// カード2枚目持ってなかったら
		if (!EscapeSystem.SaveDataUtility.GetBool("赤カード02入手", false))
		{
			// Taken when the left card isn't held: this card is added, and the flag that
			// OnLeftDirtCard checks is saved. Neither flag is reset here, so whichever card is
			// picked first takes this branch and the other takes the else branch.
			GetItem.ItemGet("Item_Card869_1", "アイテムカード01", true);
			// カードの869が入手できた場合
			EscapeSystem.SaveDataUtility.SetBool("赤カード01入手", true);
		}
		else
		{
			// Picking the second card consumes the first card's item and gives the combined card
			// 03 instead.
			GetItem.ItemUsed(new string[] { "アイテムカード02" }); // 左のカード消失
			GetItem.ItemGet("Item_Card869_3", "アイテムカード03", true);
		}
		// This close-up is shown in both branches.
		room05.GetUpScreen.Show("アイテムカード01"); // アップ状態で出現

		// Puts the background into its taken state with the collider off, then stores it, so the
		// card can't be picked twice.
		dirtcard01.IsRenderer = true; // オブジェクトの表示
		dirtcard01.IsColl2D = false;
		dirtcard01.Save();
		room05.ItemCheck(); // アイテムチェック
	}

	// カード左02タップ
	public void OnLeftDirtCard()
	{
		// カード1枚目持ってなかったら
		if (!EscapeSystem.SaveDataUtility.GetBool("赤カード01入手", false))
		{
			// Mirror of the right card: taken when the right card isn't held, and it saves the
			// flag that OnRightDirtCard checks.
			GetItem.ItemGet("Item_Card869_2", "アイテムカード02", true);
			// カードの869が入手できたフラグ
			EscapeSystem.SaveDataUtility.SetBool("赤カード02入手", true);
		}
		else
		{
			GetItem.ItemUsed(new string[] { "アイテムカード01" }); // 右のカード消失
			GetItem.ItemGet("Item_Card869_3", "アイテムカード03", true);
		}
		room05.GetUpScreen.Show("アイテムカード02"); // アップ状態で出現

		dirtcard02.IsRenderer = true; // オブジェクトの表示
		dirtcard02.IsColl2D = false;
		dirtcard02.Save();
		room05.ItemCheck(); // アイテムチェック
	}

	//  黒箱の中にあるスペードのアイテム
	public void OnItemSpade()
	{
		// Gives the spade, shows it close up, then stores the background in its taken state.
		GetItem.ItemGet("Item_Spade", "アイテムスペード", true);
		room05.GetUpScreen.Show("アイテムスペード");

		itemspade.IsRenderer = true; // オブジェクトの表示
		itemspade.IsColl2D = false;
		itemspade.Save();
		EscapeSystem.SaveDataUtility.SetBool("パーツゲット", true);
		room05.ItemCheck(); // アイテムチェック
	}

	//  右の画面に見えるトランプ兵
	public void OnRightTrumpman()
	{
		// スペードゲットして持っているとき
		if (Session.GetBoolean("アイテムスペード", false))
		{
			// Session holds the held item under its item name; without the spade the tap does
			// nothing.
			GetItem.ItemUsed(new string[] { "アイテムスペード" }); // スペード消失
			trumpmanparts.IsRenderer = true; // スペードを持つトランプ兵の表示
			trumpmanparts.Save();
			spadeparts.IsRenderer = true; // スペードがトランプ兵に付いた状態で表示
			spadeparts.Save();
			// OnRedBoxAfter checks this flag before showing the opened red box.
			EscapeSystem.SaveDataUtility.SetBool("パーツセット", true);
			// IRedBoxOpen releases this lock at its end.
			room05.EventLock(true);
			room05.ItemCheck(); // アイテムチェック
			StartCoroutine(IRedBoxOpen());
		}
	}

	// 赤箱をクリックできるようにする
	private IEnumerator IRedBoxOpen()
	{
		// After 0.5 s the view moves to the red box stage. After another 0.5 s its effect plays
		// and the box shows open. It holds for 1 s, then returns to the 右側01 stage and unlocks,
		// about 2 seconds in all.
		yield return CoroutineCommon.Wait(0.5f);
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "赤箱");
		yield return CoroutineCommon.Wait(0.5f);
		// エフェクトのオン
		bg_redeffect.IsActive = true;
		bg_redbox.IsActive = true;
		yield return CoroutineCommon.Wait(1.0f);
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "右側01");
		room05.EventLock(false);
		room05.ItemCheck();
	}



	// 黒箱の後
	public void OnBlackBoxAfter()
	{
		bg_blackbox.IsActive = true; // 開いた黒箱背景の表示
	}

	//　黒箱を戻る
	public void BlackBoxBack()
	{
		bg_blackbox.IsActive = false; // 開いた黒箱背景の非表示
	}

	// 赤箱の後
	public void OnRedBoxAfter()
	{
		// Before the spade has been set, this tap does nothing.
		if (EscapeSystem.SaveDataUtility.GetBool("パーツセット", false))
		{
			bg_redbox.IsActive = true;   // 開いた赤箱背景の表示
		}
	}


	// 赤箱を戻る
	public void RedBoxBacK()
	{
		bg_redbox.IsActive = false; // 開いた赤箱背景の非表示
	}

	//  筆（赤）
	public void OnBlush()
	{
		// カード2枚目をゲットした後
		if (EscapeSystem.SaveDataUtility.GetBool("カード02ゲット", false))
		{
			// The brush is given only after OnCard02 has saved "カード02ゲット"; earlier taps do
			// nothing.
			GetItem.ItemGet("Item_Brush1", "アイテム筆01", true);
			// アップ表示
			room05.GetUpScreen.Show("アイテム筆01");

			itemblush.IsRenderer = true; // オブジェクトの表示
			itemblush.IsColl2D = false;
			itemblush.Save();
			room05.ItemCheck(); // アイテムチェック
		}
	}


	// カードをゲットした状態
	public void OnCard02()
	{
		// Input is locked before CardGet, and this method does not release the lock itself.
		room05.EventLock(true);
		// オブジェクトの表示
		card02.IsRenderer = true;
		card02.IsColl2D = false;
		card02.Save();
		room05.CardGet();
		// This flag is what OnBlush checks.
		EscapeSystem.SaveDataUtility.SetBool("カード02ゲット", true);

	}

	// レクタングル広告を表示する
	private void GomadareFinished()
	{
		// The rectangle ad is shown only when an AdManager instance exists.
		if (AdManager.Instance != null)
		{
			AdManager.Instance.RectangleShow(string.Empty);
		}
	}
}
