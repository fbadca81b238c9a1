/*
 * Handles the cake button, magnifier, clover, rain and second card. IInit registers CakeMoveCheck
 * with the CakeChange component, so a successful cake move runs ICakeBtnOpen: it saves "ケーキ移動完了",
 * has Room03 switch off Room03_01's cake move event, and reveals the cake button. Pressing the
 * button runs IRainStart, which starts rain in both sets, fades card 2 in, then saves the card,
 * the base copies, the small-set flower and the key together with "雨降り出した". Taking card 2 swaps
 * the flower images in both sets and reports through room03.CardGet. Each timed sequence holds
 * EventLock while it runs.
 */
using System.Collections;
using UnityEngine;
using EscapeSystem;

public class Room03_02 : Room03_QBase
{
	SaveDataToObj magicglass = default;
	SaveDataToObj baseglass = default;
	SaveDataToObj cakebtn	= default;
	SaveDataToObj flower	= default;
	SaveDataToObj flowerbase= default;
	SaveDataToObj card02	= default;
	SaveDataToObj card02base= default;
	SaveDataToObj skey		= default;
	SaveDataToObj cakeafter	= default;
	SaveDataToObj sflower	= default;
	SaveDataToObj scard02	= default;

	IObjEvent bg_cakebtn;
	IObjEvent bg_rain;
	IObjEvent bg_srain;
	IObjEvent bg_cakebtneffect;
	Animator cakebtneffect = default;

	/// <summary>
	/// Input is locked before the 0.5 + 0.5 + 0.8 = 1.8 s sequence, so nothing can be tapped
	/// mid-way.
	/// </summary>
	void ReceiveCake()
	{
		room03.EventLock(true);

		StartCoroutine(ICakeBtnOpen());
	}

	IEnumerator ICakeBtnOpen()
	{
		yield return CoroutineCommon.Wait(0.5f);

		// Saved before the visuals, so a reload during the sequence still restores the button in
		// IInit and keeps Room03_01's cake move event off.
		SaveDataUtility.SetBool("ケーキ移動完了", true);

		// ケーキ出現		
		room03.CakeAfter();

		cakeafter.IsRenderer = true;
		cakeafter.Save();

		room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

		room03.GetBgObj.ActiveStage("背景", "ケーキボタン");

		yield return CoroutineCommon.Wait(0.5f);
		
		// The effect object is switched off again by CakeEffectFinished, which IInit hooked to the
		// animator's event.
		bg_cakebtneffect.IsActive = true;
		bg_cakebtn.IsActive = true;

		yield return CoroutineCommon.Wait(0.8f);

		room03.EventLock(false);
	}

	protected override IEnumerator IInit(Room03 _room03)
	{
		yield return base.IInit(_room03);

		// ケーキ移動用イベントマネージャ
		var cake = room03.GetBgObj.GetBgObjEventComponent<CakeChange>("ケーキ", "ケーキマネージャ");

		// CakeMoveCheck receives the move result; a false result does nothing.
		cake.Init(new CakeCheck(CakeMoveCheck));

		// 虫眼鏡取った後
		var bg_magicglass = room03.GetBgObj.GetBgObjEvent("風船", "虫眼鏡取った後");
		magicglass = bg_magicglass.GetSaveData;

		// ベース虫眼鏡
		var bg_baseglass = room03.GetBgObj.GetBgObjEvent("ベース", "ベース虫眼鏡");
		baseglass = bg_baseglass.GetSaveData;

		// ケーキボタン押した後		
		var bg_cakebtnafter = room03.GetBgObj.GetBgObjEvent("ケーキボタン", "ケーキボタン押した後");
		cakebtn = bg_cakebtnafter.GetSaveData;

		// 花咲いた後
		var bg_flower = room03.GetBgObj.GetBgObjEvent("フラワー", "花咲いた後");
		flower = bg_flower.GetSaveData;

		// ベース花開き
		var bg_flowerbase = room03.GetBgObj.GetBgObjEvent("ベース", "ベース花開き");
		flowerbase = bg_flowerbase.GetSaveData;

		// カード02
		var bg_card02 = room03.GetBgObj.GetBgObjEvent("フラワー", "カード02");
		card02 = bg_card02.GetSaveData;

		// ベースカード2枚目
		var bg_card02base = room03.GetBgObj.GetBgObjEvent("ベース", "ベースカード2枚目");
		card02base = bg_card02base.GetSaveData;

		// 小さな鍵
		var bg_skey = room03.GetBgObj.GetBgObjEvent("フラワー", "小さな鍵");
		skey = bg_skey.GetSaveData;


		var bg_cakeafter = room03.GetBgObj.GetBgObjEvent("ケーキ", "ケーキ並び替え後");
		cakeafter = bg_cakeafter.GetSaveData;

		// 小さい時花カード取る前		
		var bg_sflower = room03.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい時花カード取る前");
		sflower = bg_sflower.GetSaveData;

		// 小さい時花カード取った後		
		var bg_scard02 = room03.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい時花カード取った後");
		scard02 = bg_scard02.GetSaveData;

		// ケーキボタン		
		bg_cakebtn = room03.GetBgObj.GetBgObjEvent("ケーキボタン", "ケーキボタン");
		bg_rain = room03.GetBgObj.GetBgObjEvent("フラワー", "雨");
		bg_srain = room03.GetBgObj.GetBgObjEvent("小さい時花", "小さい時雨");
		bg_cakebtneffect = room03.GetBgObj.GetBgObjEvent("ケーキボタン", "ケーキエフェクト");

		// ケーキエフェクト
		cakebtneffect = room03.GetBgObj.GetBgObjEventComponent<Animator>("ケーキボタン", "ケーキエフェクト");
		cakebtneffect.GetComponent<AddEventDelegate>().AddEvent(CakeEffectFinished);

		// The same one-time return as card 1 in Room03_01: a reload just after taking card 2
		// reopens the flower stage.
		if (SaveDataUtility.GetBool("カード02ゲット", false))
		{
			room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

			//戻す
			room03.GetBgObj.ActiveStage("背景", "フラワー");
			SaveDataUtility.SetBool("カード02ゲット", false);
		}

		// The button shown by the cake move comes back on reload.
		if (SaveDataUtility.GetBool("ケーキ移動完了", false)) bg_cakebtn.IsActive = true;

		// Rain is restored in both sets, because IRainStart turns on both.
		if (SaveDataUtility.GetBool("雨降り出した", false))
		{
			bg_rain.IsActive = true;
			bg_srain.IsActive = true;
		}

		yield return null;
	}

	void CakeEffectFinished()
	{
		bg_cakebtneffect.IsActive = false;
	}

	void CakeMoveCheck(bool okflg)
	{
		if(okflg)
		{
			ReceiveCake();
		}
	}


	// 下への画面遷移 ケーキボタン
	public void OnCakeBottom()
	{
		room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

		room03.GetBgObj.ActiveStage("背景", "ケーキボタン");
	}

	/// <summary>
	/// The magnifier can be taken only after the blue balloon is popped. The taken image loses its
	/// collider, and its copy on the base stage is shown as well.
	/// </summary>
	public void OnMagicGlass()
	{
		if (SaveDataUtility.GetBool("青風船割", false))
		{
			GetItem.ItemGet("Item_MagicGlass", "アイテム虫眼鏡", true);

			room03.GetUpScreen.Show("アイテム虫眼鏡");

			magicglass.IsRenderer = true;
			magicglass.IsColl2D = false;
			magicglass.Save();

			baseglass.IsRenderer = true;
			baseglass.Save();
		}
	}

	public void OnClover()
	{
		room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

		room03.GetBgObj.ActiveStage("背景", "クローバーアップ");
	}

	/// <summary>
	/// Works only while Session holds the magnifier, which is used up here in exchange for clover
	/// 01 before items are rechecked.
	/// </summary>
	public void OnUpClover()
	{
		if (Session.GetBoolean("アイテム虫眼鏡", false))
		{
			GetItem.ItemUsed(new string[] { "アイテム虫眼鏡" });
			GetItem.ItemGet("Itam_Clover1", "アイテムクローバー01", true);

			room03.GetUpScreen.Show("アイテムクローバー01");

			room03.ItemCheck();
		}
	}

	public void OnItemClover()
	{
		room03.GetUpScreen.SelectShow("アイテムクローバー02");

		room03.GetUpScreen.Show("アイテムクローバー02");
	}


	public void OnCakeBtn()
	{
		// The flag is set only once card 2 and the key are saved, so this guard alone does not block
		// a second tap during the sequence; only the input lock does.
		if (!SaveDataUtility.GetBool("雨降り出した", false))
		{
			cakebtn.IsRenderer = true;
			cakebtn.Save();

			room03.EventLock(true);
			StartCoroutine(IRainStart());
		}
	}

	IEnumerator IRainStart()
	{
		yield return CoroutineCommon.Wait(0.5f);

		room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room03.GetBgObj.ActiveStage("背景", "フラワー");

		bg_rain.IsActive = true;
		bg_srain.IsActive = true;

		yield return CoroutineCommon.Wait(0.8f);
		
		card02.IsActive = true;
		// The card becomes visible and fades in now, but it is saved only after the 1 s wait,
		// together with the other objects.
		card02.GetComponent<TweenAlpha>().PlayForward();

		yield return CoroutineCommon.Wait(1f);
		
		card02.Save();

		card02base.IsRenderer = true;
		card02base.Save(); 

		sflower.IsRenderer = true;
		sflower.Save();

		skey.IsActive = true;
		skey.Save();

		// Saved with card 2 and the key, so a run cut off before them can be started again.
		SaveDataUtility.SetBool("雨降り出した", true);

		yield return CoroutineCommon.Wait(0.8f);

		OnCakeBottom();

		room03.EventLock(false);
	}


	/// <summary>
	/// The key object is deactivated and saved so it cannot be taken twice after a reload.
	/// </summary>
	public void OnSmallKey()
	{
		GetItem.ItemGet("Itam_key", "アイテム鍵", true);

		room03.GetUpScreen.Show("アイテム鍵");

		skey.IsActive = false;
		skey.Save();
	}

	/// <summary>
	/// The lock is not released in this class. Card 2 and its base copy are hidden, the bloomed
	/// flower images are shown on the flower and base stages, and the small-set flower swaps its
	/// before-image for its after-image.
	/// </summary>
	public void OnCard02()
	{
		room03.EventLock(true);

		card02.IsActive = false;
		card02.Save();

		card02base.IsRenderer = false;
		card02base.Save();
		
		flowerbase.IsRenderer = true;
		flowerbase.Save();
		
		flower.IsRenderer = true;
		flower.Save();

		sflower.IsRenderer = false;
		sflower.Save();
		
		scard02.IsRenderer = true;
		scard02.Save();

		SaveDataUtility.SetBool("カード02ゲット", true);
		room03.CardGet();
	}

	void GomadareFinished()
	{
		// 広告
		if (Singleton<AdInterstitial>.Instance != null)
		{
			Singleton<AdInterstitial>.Instance.InterstitialShow();
		}
	}
}
