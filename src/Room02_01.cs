/*
 * Handles the first card on the sofa. Taking it locks events, hides its collider, saves the
 * object, counts the card through Room02.CardGet and sets "カード01ゲット". On the next Init that flag
 * restores the sofa close-up in the normal state and is then cleared.
 */
using EscapeSystem;
using System.Collections;

public class Room02_01 : Room02_QBase
{
	SaveDataToObj card01;

	protected override IEnumerator IInit(Room02 _room02)
	{
		yield return base.IInit(_room02);

		BgObjEvent bg_card01 = room02.GetBgObj.GetBgObjEvent("ソファ", "カード１枚目");
		card01 = bg_card01.GetSaveData;

		if (SaveDataUtility.GetBool("カード01ゲット", false))
		{
			room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			room02.GetBgObj.ActiveStage("背景", "ソファ");
			SaveDataUtility.SetBool("状態変化", false);
			SaveDataUtility.SetBool("カード01ゲット", false);
			room02.ItemCheck();
		}
		yield return null;
	}

	public void OnCard01()
	{
		room02.EventLock(true);
		card01.IsRenderer = true;
		card01.IsColl2D = false;
		card01.Save();
		room02.CardGet();
		SaveDataUtility.SetBool("カード01ゲット", true);
		room02.ItemCheck();
	}
	void GomadareFinished()
	{
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.InterstitialShow();
	}
}
