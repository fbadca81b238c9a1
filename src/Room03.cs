/*
 * Runs one escape room. At start it restores which of two background sets to show from the saved
 * "状態変化" flag and initialises each Room03_QBase child in turn. It then wires the effect callbacks
 * and the back button, and grants the clear key again if five cards are saved without it. Taps
 * call the On* methods, which change stage through Bgmove, while CommonBgBack maps the current
 * stage to its parent. Saved flags are the shared state, so ItemCheck rebuilds item usability
 * after each change, and CardGet and CardGetCount turn the saved card count into the card and key
 * events.
 */
using System.Collections;
using UnityEngine;
using EscapeSystem;

public class Room03 : BaseGameManager
{
	BgObjEvent bg_cleardooropen;

	ElraLorBanner banner = default;
	Room03_01 q01;
	Room03_03 q03;
	Room03_04 q04;
	Room03_05 q05;

	protected override IEnumerator IInit()
	{
		yield return StartCoroutine(base.IInit());

		// With the flag false or missing, the normal set "ベース" is shown and the cookie item is
		// passed false; otherwise "小さい時ベース" is shown and the bottle is passed false. This matches
		// what UpDrinkSelect leaves behind.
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

		// 広告
		banner = GetComponent<ElraLorBanner>();

		// Room03 各イベント
		q01 = GetComponent<Room03_01>();
		q03 = GetComponent<Room03_03>();
		q04 = GetComponent<Room03_04>();
		q05 = GetComponent<Room03_05>();

		// The result of each child's Init is yielded before the next child starts, so every child
		// has looked up its stage objects before the rest of this setup runs.
		var extentions = transform.GetComponentsInChildren<Room03_QBase>();
		for (int i = 0; i < extentions.Length; i++)
		{
			yield return extentions[i].Init(this);;
		}

		// Cached so that OnClearDoor can show the open door on later taps without looking it up
		// again.
		bg_cleardooropen = GetBgObj.GetBgObjEvent("扉", "クリアドア");

		GetEffect.Init(CardFinished, KeyFinish);

		GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(CommonBgBack);

		// クリア鍵判定
		var count = SaveDataUtility.GetInt("Room03カード", 0);

		// Covers a session that ended during the 4 s wait in IKeyFinish after the fifth card: the
		// key is granted here, and "クリア鍵ゲット" stops a second grant on the next load.
		if (count == 5 && SaveDataUtility.GetBool("クリア鍵ゲット", false) == false)
		{
			GetItem.ItemGet("Item_Key_Room3", "アイテムクリア鍵03", true);
			SaveDataUtility.SetBool("クリア鍵ゲット", true);
		}
	}

	// フェードが明けた後に来る
	protected override IEnumerator IFadeEnd()
	{
		yield return StartCoroutine( base.IFadeEnd() );
	}

	/// <summary>
	/// isfirst is ignored, so every call starts ClearMove.
	/// </summary>
	protected override void EscapeDoorOpen( bool isfirst=true )
	{
		StartCoroutine( ClearMove());
	}

	/// <summary>
	/// After 0.5 s it fades the camera, and in the fade callback it hides the banner ad (only if an
	/// AdManager instance exists) before starting the stage clear.
	/// </summary>
	IEnumerator ClearMove()
	{
		yield return CoroutineCommon.Wait(0.5f);

		CameraFade.Trans(1f, 1f, () =>
		{
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.BannerHide(string.Empty);
			}

			GetUIManager.GetStageClear.EventStart();
		});
	}

	/// <summary>
	/// The two switch items get opposite values depending on "状態変化"; for example, with the flag
	/// true the bottle is passed false and the cookie true. Every other listed item is passed true.
	/// </summary>
	public void ItemCheck()
	{
		GetItem.ItemuseCheck("アイテムクリア鍵03", true);

		if (!SaveDataUtility.GetBool("状態変化", false))
		{
			GetItem.ItemuseCheck("アイテムボトル02", true);
			GetItem.ItemuseCheck("アイテムクッキー", false);
		}
		else
		{
			GetItem.ItemuseCheck("アイテムボトル02", false);
			GetItem.ItemuseCheck("アイテムクッキー", true);
		}

		GetItem.ItemuseCheck("アイテムピック", true);
		GetItem.ItemuseCheck("アイテム虫眼鏡", true);
		GetItem.ItemuseCheck("アイテムクローバー01", true);
		GetItem.ItemuseCheck("アイテム鍵", true);
		GetItem.ItemuseCheck("アイテムグラス01", true);
		GetItem.ItemuseCheck("アイテムスコップ", true);
		GetItem.ItemuseCheck("アイテムタオル", true);
		GetItem.ItemuseCheck("アイテムグラス01", true);
	}

	/// <summary>
	/// Within each set the tests run top to bottom and the first match wins. For example, "テーブルアップ"
	/// fails the exact "テーブル" test in the first branch, so it reaches the third branch and goes
	/// back to "テーブル". Names that match nothing fall back to the set's base stage with
	/// Bgmove(false).
	/// </summary>
	private void CommonBgBack()
	{
		if (!SaveDataUtility.GetBool("状態変化", false))
		{
			if (GetBgObj.GetBgName.Contains("ケーキピック") || GetBgObj.GetBgName == "テーブル" || GetBgObj.GetBgName.Contains("ケーキボタン"))
			{
				Bgmove(true, "背景", "ケーキ");
			}
			else if (GetBgObj.GetBgName.Contains("お皿02") || GetBgObj.GetBgName.Contains("ポット"))
			{
				Bgmove(true, "背景", "お皿01");
			}
			else if (GetBgObj.GetBgName == "テーブルアップ" || GetBgObj.GetBgName == "テーブルカップ")
			{
				Bgmove(true, "背景", "テーブル");
			}
			else if (GetBgObj.GetBgName.Contains("箱Aボタン"))
			{
				Bgmove(true, "背景", "箱A");
			}
			else if (GetBgObj.GetBgName.Contains("箱Bボタン"))
			{
				Bgmove(true, "背景", "箱B");
			}
			else if (GetBgObj.GetBgName.Contains("クローバーアップ"))
			{
				Bgmove(true, "背景", "クローバー");
			}
			else if (GetBgObj.GetBgName.Contains("絵画引き出し"))
			{
				q04.DrawerBack();

				Bgmove(true, "背景", "絵画");
			}
			else if (GetBgObj.GetBgName.Contains("扉"))
			{
				Bgmove( true, "背景", "土");
			}
			else
			{
				q03.BoxABack();

				Bgmove(false, "背景", "ベース");
			}
		}
		else
		{
			if (GetBgObj.GetBgName.Contains("小さい時青テーブル") || GetBgObj.GetBgName.Contains("小さい時赤テーブル"))
			{
				Bgmove(true, "背景", "小さい時テーブル");
			}
			else if (GetBgObj.GetBgName.Contains("小さい時虹02"))
			{
				Bgmove(true, "背景", "小さい時虹01");
			}
			else if (GetBgObj.GetBgName.Contains("小さい時虹01") || GetBgObj.GetBgName.Contains("小さい時ドア"))
			{
				q03.SDoorBack();

				Bgmove(true, "背景", "小さい時花");
			}
			else
			{
				Bgmove(false, "背景", "小さい時ベース");
			}
		}
	}

	public void OnCake()
	{
		Bgmove(true, "背景", "ケーキ");
	}

	public void OnDish()
	{
		Bgmove(true, "背景", "お皿01");
	}

	public void OnPot()
	{
		Bgmove(true, "背景", "ポット");
	}

	public void OnTable()
	{
		Bgmove(true, "背景", "テーブル");
	}

	public void OnClover()
	{
		Bgmove(true, "背景", "クローバー");
	}

	public void OnFlower()
	{
		Bgmove(true, "背景", "フラワー");
	}

	public void OnPicture()
	{
		Bgmove(true, "背景", "絵画");
	}
	
	public void OnBalloon()
	{
		Bgmove(true, "背景", "風船");
	}

	public void OnBoxA()
	{
		Bgmove(true, "背景", "箱A");
	}

	public void OnBoxB()
	{
		Bgmove(true, "背景", "箱B");
	}

	public void OnSFlower()
	{
		Bgmove(true, "背景", "小さい時花");
	}

	public void OnSTable()
	{
		Bgmove(true, "背景", "小さい時テーブル");
	}

	public void OnSRedTable()
	{
		Bgmove(true, "背景", "小さい時赤テーブル");
	}

	public void OnSBlueTable()
	{
		Bgmove(true, "背景", "小さい時青テーブル");
	}
	
	/// <summary>
	/// Every stage change passes through here. isactive is the second argument to the back button's
	/// SetActive: true for sub-views and false for the two base stages.
	/// </summary>
	void Bgmove(bool isactive, string location, string bgtag)
	{
		GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, isactive);

		GetBgObj.ActiveStage(location, bgtag);
	}

	public void CakeAfter()
	{
		q01.OnCakeAfter();
	}

	public void CupAfter()
	{
		q04.BlackCupGet();
	}

	/// <summary>
	/// Runs as the card-effect callback registered in IInit. The rectangle ad is shown only if an
	/// AdManager instance exists.
	/// </summary>
	void CardFinished()
	{
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		}

		GetUIManager.GetOption.IsGomadareActive(true);
	}

	void KeyFinish()
	{
		StartCoroutine(IKeyFinish());
	}

	/// <summary>
	/// The 4 second wait lets the key effect play before the key is handed over and the save flag
	/// is set.
	/// </summary>
	IEnumerator IKeyFinish()
	{
		yield return CoroutineCommon.Wait(4f);

        GetEffect.OnEventEnd(() =>
        {
            EventLock(false);

            GetItem.ItemGet("Item_Key_Room3", "アイテムクリア鍵03", true);

			SaveDataUtility.SetBool("クリア鍵ゲット", true);

			ItemCheck();
        });
	}

	/// <summary>
	/// Once the event ends, input is unlocked, items are rechecked, and CardGetCount runs last. If
	/// that was the fifth card, CardGetCount locks input again for the key event.
	/// </summary>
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
	/// The flag is written before the stage change so that CommonBgBack, ItemCheck and a later
	/// IInit all see the small set.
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
	/// Shows the up-screen and passes false, false to both close buttons.
	/// </summary>
	void UpDrinkCookieSelect(string uptag)
	{
		GetUpScreen.Show(uptag);

		GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, false);
		GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
	}

	/// <summary>
	/// Only an exact count of 5 starts the key event. The lock taken here is released in the
	/// IKeyFinish callback.
	/// </summary>
	public void CardGetCount()
	{
		var count = SaveDataUtility.GetInt("Room03カード", 0);

		if (count == 5)
		{
			EventLock(true);

			GetEffect.KeyEventStart();
		}
	}

	/// <summary>
	/// The saved count plus one picks the card slot. For example, a saved 2 becomes 3, which sets
	/// GetCard[2], calls CardEventStart(2) and saves 3. A count above 5 matches no case but is
	/// still saved.
	/// </summary>
	public void CardGet()
	{
		var count = SaveDataUtility.GetInt("Room03カード", 0);

		count += 1;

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
		SaveDataUtility.SetInt("Room03カード", count);
	}

	/// <summary>
	/// On the first tap, the door opens only while Session holds "アイテムクリア鍵03"; that tap uses up the
	/// key, saves "クリアドア開けた" and rechecks items. Once the flag is set, taps just show the open
	/// door.
	/// </summary>
	public void OnClearDoor()
	{
		if (!SaveDataUtility.GetBool("クリアドア開けた", false))
		{
			if (Session.GetBoolean("アイテムクリア鍵03", false))
			{
				q05.ClearDoorEffect();

				GetItem.ItemUsed(new string[] { "アイテムクリア鍵03" });

				SaveDataUtility.SetBool("クリアドア開けた", true);

				ItemCheck();
			}
		}
		else
		{
			bg_cleardooropen.IsActive = true;
		}
	}

	/// <summary>
	/// Goes through EscapeDoorOpen, which leads to ClearMove and the stage clear.
	/// </summary>
	public void OnOpenClearDoor( )
	{
		EscapeDoorOpen();
	}
}
