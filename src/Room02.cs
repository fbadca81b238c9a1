/*
 * Runs room two. Init picks the normal stage or the "大きい時" stage from the saved "状態変化" flag,
 * fetches the puzzle components and yields Init for each Room02_QBase on this object and its
 * children. It then wires the effect callbacks and the back button. Puzzle components call CardGet
 * when a card is taken, and the count is saved under "Room02カード". Reaching 5 leads through
 * CardGetCount and the key effect to the clear key, which opens the red door and ends the stage.
 * Every view change goes through Bgmove, and the drink and cookie overrides flip "状態変化" and swap
 * the item flags.
 */
using EscapeSystem;
using System.Collections;
using UnityEngine;

public class Room02 : BaseGameManager
{
	BgObjEvent bg_sofacussion;
	BgObjEvent bg_reddoor;

	ElraLorBanner banner;
	Room02_01 q01;
	Room02_02 q02;
	Room02_03 q03;
	Room02_04 q04;
	Room02_05 q05;

	// Use this for initialization
	protected override IEnumerator IInit()
	{
		// 基底
		yield return StartCoroutine(base.IInit());

		// The saved state picks the starting stage, and the flag passed to ItemuseCheck flips with
		// the state in the same way as in ItemCheck.
		if (!SaveDataUtility.GetBool("状態変化", false))
		{
			SaveDataUtility.SetBool("状態変化", false);
			GetBgObj.ActiveStage("背景", "ベース");
			GetItem.ItemuseCheck("アイテムボトル02", false);
		}
		else
		{
			GetBgObj.ActiveStage("背景", "大きい時ベース");
			GetItem.ItemuseCheck("アイテムクッキー", false);
		}

		banner = GetComponent<ElraLorBanner>();
		q01 = GetComponent<Room02_01>();
		q02 = GetComponent<Room02_02>();
		q03 = GetComponent<Room02_03>();
		q04 = GetComponent<Room02_04>();
		q05 = GetComponent<Room02_05>();
		// GetComponentsInChildren also returns components on this GameObject, so q01 to q05 are in
		// this array too. Each Init result is yielded in turn, so every puzzle is set up before
		// the background lookups and the key check below.
		Room02_QBase[] extentions = transform.GetComponentsInChildren<Room02_QBase>();

		for (int i = 0; i < extentions.Length; i++)
		{
			yield return extentions[i].Init(this);
		}

		//アクティブ取得
		bg_sofacussion = GetBgObj.GetBgObjEvent("ソファ", "ソファクッションあげ");
		bg_reddoor = GetBgObj.GetBgObjEvent("赤色ドア", "クリアドア開");

		// KeyFinish grants the clear key when the key effect reports back, and CardFinished runs
		// after a card effect.
		GetEffect.Init(CardFinished, KeyFinish);
		GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(CommonBgBack);

		// This re-grants the key on load when all 5 cards are counted but "クリア鍵ゲット" was never
		// saved. That happens, for example, when play stops during the 4-second wait in
		// IKeyFinish, before the flag is written.
		int count = SaveDataUtility.GetInt("Room02カード");
		if (count == 5 && !SaveDataUtility.GetBool("クリア鍵ゲット", false))
		{
			GetItem.ItemGet("Item_Key_Room2", "アイテムクリア鍵02", true);
			SaveDataUtility.SetBool("クリア鍵ゲット", true);
		}
	}

	protected override IEnumerator IFadeEnd()
	{
		// 基底
		yield return StartCoroutine(base.IFadeEnd());
	}

	/// <summary>
	/// isfirst is ignored, and every call starts ClearMove.
	/// </summary>
	protected override void EscapeDoorOpen(bool isfirst = true)
	{
		StartCoroutine(ClearMove());
	}

	IEnumerator ClearMove()
	{
		yield return CoroutineCommon.Wait(0.5f);

		// After a 0.5 s pause, the fade's callback hides the banner when an AdManager instance
		// exists and then starts the stage-clear event.
		CameraFade.Trans(1, 1, () =>
		{
			if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.BannerHide();

			GetUIManager.GetStageClear.EventStart();
		});
	}

	/// <summary>
	/// Reapplies the item flags from the current state. In the normal state the bottle gets false
	/// and the cookie true, and the big state reverses this. The pot and the carrot always get
	/// true. Puzzle components call this after each pickup or event.
	/// </summary>
	public void ItemCheck()
	{
		if (!SaveDataUtility.GetBool("状態変化", false))
		{
			GetItem.ItemuseCheck("アイテムボトル02", false);
			GetItem.ItemuseCheck("アイテムクッキー", true);
		}
		else
		{
			GetItem.ItemuseCheck("アイテムボトル02", true);
			GetItem.ItemuseCheck("アイテムクッキー", false);
		}
		GetItem.ItemuseCheck("アイテムポッド", true);
		GetItem.ItemuseCheck("アイテム人参", true);
	}

	/// <summary>
	/// Back-button handler that chooses the parent view by substring match on the current
	/// background name, so the order of the checks matters. For example, a name containing "宝Bボタン"
	/// goes to "宝箱B", from "宝箱B" back goes to "ソファ裏", from there to "ソファ", and "ソファ" falls through
	/// to "ベース" with the back button hidden.
	/// </summary>
	void CommonBgBack()
	{
		if (!SaveDataUtility.GetBool("状態変化", false))
		{
			if (GetBgObj.GetBgName.Contains("宝Aボタン"))
			{//宝箱
				Bgmove(true, "背景", "宝箱A");
			}
			else if (GetBgObj.GetBgName.Contains("宝Bボタン"))
			{
				Bgmove(true, "背景", "宝箱B");
			}
			else if (GetBgObj.GetBgName.Contains("人参"))
			{
				Bgmove(true, "背景", "左側");
			}
			else if (GetBgObj.GetBgName.Contains("ソファ裏"))
			{
				Bgmove(true, "背景", "ソファ");
			}
			else if (GetBgObj.GetBgName.Contains("宝箱B"))
			{
				Bgmove(true, "背景", "ソファ裏");
			}
			else if (GetBgObj.GetBgName.Contains("壁"))
			{
				Bgmove(true, "背景", "赤色ドア");
			}
			else if (GetBgObj.GetBgName.Contains("カップ"))
			{
				Bgmove(true, "背景", "テーブル");
			}
			else if (GetBgObj.GetBgName.Contains("時計左") || GetBgObj.GetBgName.Contains("時計右"))
			{
				Bgmove(true, "背景", "時計01");
			}
			else
			{
				Bgmove(false, "背景", "ベース");
			}
		}
		else
		{
			// In the big state only the tree close-up has a parent view, and everything else
			// returns to "大きい時ベース".
			if (GetBgObj.GetBgName.Contains("大きい時木アップ"))
			{
				Bgmove(true, "背景", "大きい時木");
			}
			else
			{
				Bgmove(false, "背景", "大きい時ベース");
			}
		}
	}
	public void OnBaseTable()
	{
		Bgmove(true, "背景", "テーブル");
	}
	public void OnBaseDish()
	{
		Bgmove(true, "背景", "皿");
	}
	public void OnBaseCup()
	{
		Bgmove(true, "背景", "カップ");
	}
	/// <summary>
	/// Entering the sofa always starts with the raised cushion hidden, so OnCussion's toggle begins
	/// from a known state.
	/// </summary>
	public void OnBaseSofa()
	{
		bg_sofacussion.IsActive = false;
		Bgmove(true, "背景", "ソファ");
	}
	/// <summary>
	/// Resets the paw input in Room02_02 before the cat view is shown.
	/// </summary>
	public void OnBaseCat()
	{
		q02.OnCat();
		Bgmove(true, "背景", "猫");
	}
	public void OnBaseDoor()
	{
		Bgmove(true, "背景", "赤色ドア");
	}
	public void OnBaseBox01()
	{
		q03.OnBoxA();
		Bgmove(true, "背景", "宝箱A");
	}
	public void OnBaseBox02()
	{
		q05.OnBoxB();
		Bgmove(true, "背景", "宝箱B");
	}
	public void OnBaseTrump()
	{
		Bgmove(true, "背景", "トランプ");
	}
	public void OnBaseLight()
	{
		Bgmove(true, "背景", "シャンデリア");
	}
	public void OnBaseWatch()
	{
		Bgmove(true, "背景", "時計01");
	}
	public void OnWatchLeft()
	{
		Bgmove(true, "背景", "時計左");
	}
	public void OnWatchRight()
	{
		Bgmove(true, "背景", "時計右");
	}
	public void OnBaseLeft()
	{
		Bgmove(true, "背景", "左側");
	}
	public void OnBaseCarrot()
	{
		Bgmove(true, "背景", "人参");
	}
	public void OnBaseText()
	{
		Bgmove(true, "背景", "文字");
	}

	//背景
	public void OnBigLight()
	{
		Bgmove(true, "背景", "大きい時シャンデリア");
	}
	public void OnBigTree()
	{
		Bgmove(true, "背景", "大きい時木");
	}


	public void OnCussion()
	{
		bg_sofacussion.IsActive = !bg_sofacussion.IsActive;
	}

	/// <summary>
	/// isactive is passed as the second SetActive argument of the back button. Callers pass true
	/// for close-ups and false for the two base views.
	/// </summary>
	void Bgmove(bool isactive, string location, string bgtag)
	{
		GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, isactive);
		GetBgObj.ActiveStage(location, bgtag);
	}

	/// <summary>
	/// Shows the rectangle ad only when an AdManager instance exists, then activates the Gomadare
	/// option.
	/// </summary>
	void CardFinished()
	{
		if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		GetUIManager.GetOption.IsGomadareActive(true);
	}

	void KeyFinish()
	{
		StartCoroutine(IKeyFinish());
	}

	/// <summary>
	/// The key is granted at once, but the flag is saved only after 4 s, and the event lock is
	/// released only when the effect ends.
	/// </summary>
	IEnumerator IKeyFinish()
	{
		GetItem.ItemGet("Item_Key_Room2", "アイテムクリア鍵02", true);
		yield return CoroutineCommon.Wait(4);
		SaveDataUtility.SetBool("クリア鍵ゲット", true);
		GetEffect.OnEventEnd(() => { EventLock(false); });
	}

	// ごまだれメニューが押された際
	protected override void GomadareFinished() // Optionからの操作
	{
		// Once the effect ends, the screen is unlocked, the back button is shown and the items are
		// reapplied. Then CardGetCount runs, so the key event follows the card flow when the fifth
		// card was taken.
		GetEffect.OnEventEnd(() =>
		{
			EventLock(false);
			GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			ItemCheck();
			CardGetCount();
		});

	} // Optionからの操作

	// ドリンク選択がされた際
	protected override void UpDrinkSelect()
	{
		// Returns to the normal state and its base view, then swaps the two item flags.
		SaveDataUtility.SetBool("状態変化", false);
		Bgmove(false, "背景", "ベース");
		GetItem.ItemuseCheck("アイテムクッキー", true);
		GetItem.ItemuseCheck("アイテムボトル02", false);
	}

	// ドリンク選択が終了した際
	protected override void DrinkSelectFinished()
	{
		GetItem.ItemuseCheck("アイテムボトル02", false);
	}

	public void OnUpDrink()
	{
		UpDrinkCookieSelect("ドリンク選択");
	}

	// クッキー選択がされた際
	protected override void UpCookieSelect()
	{
		// Enters the big state and its base view, which is the mirror of UpDrinkSelect.
		SaveDataUtility.SetBool("状態変化", true);
		Bgmove(false, "背景", "大きい時ベース");
		GetItem.ItemuseCheck("アイテムクッキー", false);
		GetItem.ItemuseCheck("アイテムボトル02", true);
	}

	public void OnUpCookie()
	{
		UpDrinkCookieSelect("クッキー選択");
	}

	// クッキー選択が終了した際
	protected override void CookieSelectFinished()
	{
		GetItem.ItemuseCheck("アイテムクッキー", false);
	}
	/// <summary>
	/// ドリンクとクッキーの選択処理
	/// </summary>
	/// <param name="uptag"></param>
	void UpDrinkCookieSelect(string uptag)
	{
		// Both close buttons are hidden, because passing false as the second argument hides the
		// button, while the up screen is open.
		GetUpScreen.Show(uptag);
		GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
		GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
	}

	//----------------------------------
	//	カード取得終了後、
	//	カードを全部集めているかチェック
	//----------------------------------
	public void CardGetCount()
	{
		// Only an exact count of 5 starts the key event, and the lock stays on until IKeyFinish
		// releases it.
		int count = SaveDataUtility.GetInt("Room02カード");
		if (count == 5)
		{
			EventLock(true);
			GetEffect.KeyEventStart();
		}
	}

	//----------------------------------
	//	カード全取得イベント
	//----------------------------------
	public void CardGet()
	{
		// The saved count is incremented, and count n sets GetCard[n-1] and plays card effect n-1.
		// For example, a saved 2 becomes 3 and marks GetCard[2]. A count above 5 matches no case
		// but is still saved.
		int count = SaveDataUtility.GetInt("Room02カード");
		count++;


		switch (count)
		{
			case 1:                              //1枚目
				GetUIManager.GetCard[0] = true;
				GetUIManager.GetOption.ColPanelActive(true);
				GetEffect.CardEventStart(0);
				break;
			case 2:                              //2枚目
				GetUIManager.GetCard[1] = true;
				GetUIManager.GetOption.ColPanelActive(true);
				GetEffect.CardEventStart(1);
				break;
			case 3:                              //3枚目
				GetUIManager.GetCard[2] = true;
				GetUIManager.GetOption.ColPanelActive(true);
				GetEffect.CardEventStart(2);
				break;
			case 4:                              //4枚目
				GetUIManager.GetCard[3] = true;
				GetUIManager.GetOption.ColPanelActive(true);
				GetEffect.CardEventStart(3);
				break;
			case 5:                              //5枚目
				GetUIManager.GetCard[4] = true;
				GetUIManager.GetOption.ColPanelActive(true);
				GetEffect.CardEventStart(4);
				break;
		}
		SaveDataUtility.SetInt("Room02カード", count);
	}

	//----------------------------------
	//	赤色ドア処理
	//----------------------------------
	public void OnUpRedDoor()
	{
		// On the first use the door opens only if the key is held in Session. The key is consumed,
		// the flag is saved and Room02_05 plays the effect. Later taps only show the opened-door
		// object.
		if (!SaveDataUtility.GetBool("赤色ドア開けた", false))
		{
			if (Session.GetBoolean("アイテムクリア鍵02", false))
			{
				GetItem.ItemUsed("アイテムクリア鍵02");
				SaveDataUtility.SetBool("赤色ドア開けた", true);
				q05.RedDoorEffect();
			}
		}
		else
		{
			bg_reddoor.IsActive = true;
		}
	}

	/// <summary>
	/// Leads through EscapeDoorOpen to ClearMove and the stage-clear event.
	/// </summary>
	public void OnRedDoorOpen()
    {
		EscapeDoorOpen();
    }
}
