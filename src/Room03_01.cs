/*
 * Handles the cake pick and the five balloons in the normal set. IInit caches the save-backed
 * objects, including each balloon's copy on the base stage, then restores state from saved flags.
 * While Session holds "アイテムピック", a balloon tap pops both that balloon and its base copy. The blue
 * balloon also uses up the pick and sets "青風船割", which Room03_02 checks before giving the
 * magnifier. After 0.3 s it yields the first card through room03.CardGet. Each SaveDataToObj
 * change is followed by Save so it survives a reload.
 */
using System.Collections;
using UnityEngine;
using EscapeSystem;

public class Room03_01 : Room03_QBase
{
	SaveDataToObj cakebefore = default;
	SaveDataToObj cakepic = default;

	SaveDataToObj cakemove = default;
	//青色風船
	SaveDataToObj card01 = default;

	SaveDataToObj redballoon = default;
	SaveDataToObj yellowballoon = default;
	SaveDataToObj pinkballoon = default;
	SaveDataToObj greenballoon = default;

	//風船背景
	SaveDataToObj redbase = default;
	SaveDataToObj yellowbase = default;
	SaveDataToObj pinkbase = default;
	SaveDataToObj greenbase = default;
	SaveDataToObj card01base = default;

	IObjEvent bg_cakemove;

	protected override IEnumerator IInit(Room03 _room03)
	{
		yield return base.IInit(_room03);

		// ケーキピック ---------------------------------

		// ケーキピック取る前
		var bg_cakebefore = room03.GetBgObj.GetBgObjEvent("ケーキ", "ケーキピック取る前");
		cakebefore = bg_cakebefore.GetSaveData;

		// ケーキピック取得後
		var bg_cakepic = room03.GetBgObj.GetBgObjEvent("ケーキピック", "ケーキピック取得後");
		cakepic = bg_cakepic.GetSaveData;
		// ケーキ移動用イベントマネージャ
		bg_cakemove = room03.GetBgObj.GetBgObjEvent("ケーキ", "ケーキマネージャ");

		// ケーキピック ここまで---------------------------------

		// 風船 ---------------------------------

		// 青色風船
		var bg_card01 = room03.GetBgObj.GetBgObjEvent("風船", "青色風船");
		card01 = bg_card01.GetSaveData;

		// 赤色風船
		var bg_redballoon = room03.GetBgObj.GetBgObjEvent("風船", "赤色風船");
		redballoon = bg_redballoon.GetSaveData;

		// 黄色風船
		var bg_yellowballoon = room03.GetBgObj.GetBgObjEvent("風船", "黄色風船");
		yellowballoon = bg_yellowballoon.GetSaveData;

		//桃色風船
		var bg_pinkballoon = room03.GetBgObj.GetBgObjEvent("風船", "桃色風船");
		pinkballoon = bg_pinkballoon.GetSaveData;

		// 緑色風船
		var bg_greenballoon = room03.GetBgObj.GetBgObjEvent("風船", "緑色風船");
		greenballoon = bg_greenballoon.GetSaveData;

		// 青色風船ベース
		var bg_card01base = room03.GetBgObj.GetBgObjEvent("ベース", "青色風船ベース");
		card01base = bg_card01base.GetSaveData;

		// 赤色風船ベース
		var bg_redbase = room03.GetBgObj.GetBgObjEvent("ベース", "赤色風船ベース");
		redbase = bg_redbase.GetSaveData;

		// 黄色風船ベース
		var bg_yellowbase = room03.GetBgObj.GetBgObjEvent("ベース", "黄色風船ベース");
		yellowbase = bg_yellowbase.GetSaveData;

		// 桃色風船ベース
		var bg_pinkbase = room03.GetBgObj.GetBgObjEvent("ベース", "桃色風船ベース");
		pinkbase = bg_pinkbase.GetSaveData;

		// 緑色風船ベース
		var bg_greenbase = room03.GetBgObj.GetBgObjEvent("ベース", "緑色風船ベース");
		greenbase = bg_greenbase.GetSaveData;

		// 風船 ここまで ---------------------------------
		
		// 風船を戻す処理
		if (SaveDataUtility.GetBool("カード01ゲット", false))
		{
			room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive( false, true);
			room03.GetBgObj.ActiveStage("背景", "風船");
			SaveDataUtility.SetBool("カード01ゲット", false);
		}

		// The cake move event is active only between taking the pick and finishing the cake move.
		// With neither flag saved, it is left as the scene sets it.
		if (SaveDataUtility.GetBool("アイテムピック取得", false) && !SaveDataUtility.GetBool("ケーキ移動完了", false))
		{
			bg_cakemove.IsActive = true;
		}
		else if (SaveDataUtility.GetBool("ケーキ移動完了", false))
		{
			bg_cakemove.IsActive = false;
		}

		yield return null;
	}

	//ケーキがポットに移動したときに呼ぶ
	public void OnCakeAfter()
	{
		bg_cakemove.IsActive = false;
	}

	//↓選択アイテム系
	//ケーキをタップした時呼ぶ
	//ケーキのコライダー
	public void OnCakeUp()
	{
		room03.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);

		room03.GetBgObj.ActiveStage("背景", "ケーキピック");
	}

	//ケーキをタップした時
	public void OnCakePic()
	{
		SaveDataUtility.SetBool("アイテムピック取得", true);

		GetItem.ItemGet("Item_Pic", "アイテムピック", true);

		room03.GetUpScreen.Show("アイテムピック");

		cakepic.IsRenderer = true;
		cakepic.IsColl2D = false;
		cakepic.Save();

		cakebefore.IsActive = false;
		cakebefore.Save();

		//ケーキがポットに移動するためのイベント
		bg_cakemove.IsActive = true;
	}

	//赤色風船をタップした時に呼ぶ
	public void OnRedBalloon()
	{
		if (Session.GetBoolean("アイテムピック", false))
		{
			AudioController.Play("Balloon");
			redballoon.IsActive = false;
			redballoon.Save();

			redbase.IsRenderer = false;
			redbase.Save();
		}
	}

	//黄色風船をタップした時に呼ぶ
	public void OnYellowBalloon()
	{
		if (Session.GetBoolean("アイテムピック", false))
		{
			AudioController.Play("Balloon");
			yellowballoon.IsActive = false;
			yellowballoon.Save();

			yellowbase.IsRenderer = false;
			yellowbase.Save();
		}
	}

	//緑色風船をタップした時に呼ぶ
	public void OnGreenBalloon()
	{
		if (Session.GetBoolean("アイテムピック", false))
		{
			AudioController.Play("Balloon");
			greenballoon.IsActive = false;
			greenballoon.Save();

			greenbase.IsRenderer = false;
			greenbase.Save();
		}
	}

	//桃色風船をタップした時に呼ぶ
	public void OnPinkBalloon()
	{
		if (Session.GetBoolean("アイテムピック", false))
		{
			AudioController.Play("Balloon");
			pinkballoon.IsActive = false;
			pinkballoon.Save();

			pinkbase.IsRenderer = false;
			pinkbase.Save();
		}
	}

	//青色風船をタップした時に呼ぶ
	public void OnBlueBallon()
	{
		// The input lock taken here is not released in this class; Room03.GomadareFinished calls
		// EventLock(false).
		if (Session.GetBoolean("アイテムピック", false))
		{
			AudioController.Play("Balloon");

			GetItem.ItemUsed(new string[] { "アイテムピック" });

			SaveDataUtility.SetBool("青風船割", true);

			room03.EventLock(true);
			StartCoroutine( IBlueBalloon() );
		}
	}

	IEnumerator IBlueBalloon()
	{
		yield return CoroutineCommon.Wait(0.3f);
		OnCard01();
	}

	/// <summary>
	/// Hides the card and its base copy, then saves "カード01ゲット" for IInit before reporting the card.
	/// </summary>
	public void OnCard01()
	{
		card01.IsActive = false;
		card01.Save();

		card01base.IsRenderer = false;
		card01base.Save();

		SaveDataUtility.SetBool("カード01ゲット", true);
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
