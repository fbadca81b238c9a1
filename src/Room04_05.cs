/*
 * Runs the small drawer room: IInit looks up the drawer, memo, card, cookie and door-effect
 * objects and hooks the drawer input to TrumpetInputCheck. A matching three-value code triggers
 * IDrawerOk, which locks events, records completion in save data and opens the drawer. Item
 * handlers swap inventory items and save object state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class Room04_05 : Room04_QBase {

	SaveDataToObj itemmemo;
	SaveDataToObj card05;
	SaveDataToObj cookie;
	// オブジェクト取得
	IObjEvent bg_drawer; IObjEvent bg_draweropen; IObjEvent bg_cardopen; 
	IObjEvent bg_drawertap; IObjEvent bg_drawereffect; IObjEvent bg_sdooreffect;
	// Component取得
	Animator drawereffect; Animator sdooreffect;
	/// <summary>
	/// The drawer code is 2, 7, 4; a submitted list must match it in length and contents.
	/// </summary>
	List<int> answers;

	public Room04_05()
	{
		var a = new List<int>();
		a.Add(2);a.Add(7);a.Add(4);
		answers = a;
	}

	void ReceiveTenkey()
	{
		// Events stay locked for the 0.5 s delay and are released at the end of IDrawerOk.
		room04.EventLock(true);
		StartCoroutine(IDrawerOk());
	}

	IEnumerator IDrawerOk()
	{
		yield return CoroutineCommon.Wait(.5f);
		// This saved flag is what IInit checks on a later load to re-enable the drawer tap object.
		SaveDataUtility.SetBool("引き出し入力完了",true);
		bg_drawereffect.IsActive = true;
		bg_drawer.IsActive = false;
		bg_draweropen.IsActive = true;
		bg_cardopen.IsActive = true;
		bg_drawertap.IsActive = true;
		room04.EventLock(false);
		room04.ItemCheck();
	}

	protected override IEnumerator IInit (Room04 _room04)
	{
		// The base call assigns room04, so it has to come first; every lookup below goes through
		// room04.
		yield return base.IInit (_room04);
		Room04Drawer drawer = room04.GetBgObj.GetBgObjEventComponent<Room04Drawer>("小さい時引き出し","引き出しマネージャ");
		drawer.Init(TrumpetInputCheck);
		BgObjEvent bg_itemmemo = room04.GetBgObj.GetBgObjEvent("小さい時棚","小さい時メモ取った後");
		itemmemo = bg_itemmemo.GetSaveData;
		BgObjEvent bg_card05 = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","カード05取得後");
		card05 = bg_card05.GetSaveData;
		BgObjEvent bg_cookie = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","クッキー取得後");
		cookie = bg_cookie.GetSaveData;
		bg_drawer = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","引き出しマネージャ");
		bg_draweropen = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","入力正解後");
		bg_cardopen = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","引き出し開け");
		bg_drawertap = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","小さい時引き出し開けタップ");
		bg_drawereffect = room04.GetBgObj.GetBgObjEvent("小さい時引き出し","引き出しエフェクト");
		bg_sdooreffect = room04.GetBgObj.GetBgObjEvent("小さい時ドア","クリアドアエフェクト");

		drawereffect = room04.GetBgObj.GetBgObjEventComponent<Animator>("小さい時引き出し","引き出しエフェクト");
		// The callback turns the effect object off when the drawer animation finishes.
		drawereffect.GetComponent<AddEventDelegate>().AddEvent(DrawerEffectFinished);
		sdooreffect = room04.GetBgObj.GetBgObjEventComponent<Animator>("小さい時ドア","クリアドアエフェクト");
		sdooreffect.GetComponent<AddEventDelegate>().AddEvent(ClearEffectFinished);
		
		// Restores only the tap object on reload; the other objects IDrawerOk activates are not
		// set here.
		if(SaveDataUtility.GetBool("引き出し入力完了",false))
		{
			bg_drawertap.IsActive = true;
		}
		yield return null;
	}

	void DrawerEffectFinished()
	{
		bg_drawereffect.IsActive = false;
	}

	void ClearEffectFinished()
	{
		bg_sdooreffect.IsActive = false;
	}

	void TrumpetInputCheck(List<int> pushedkey)
	{
		// A shorter or longer list is ignored and left as it is.
		if(pushedkey.Count == answers.Count)
		{
			if(pushedkey.ListEqual(answers))
			{
				ReceiveTenkey();	
			}
			else
			{
				// A wrong three-value entry clears the list it received, so the next entry starts
				// empty.
				pushedkey.Clear();
			}
		}
	}

	public void OnDrawer()
	{
		bg_draweropen.IsActive = false;
		room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false,true);
		room04.GetBgObj.ActiveStage("背景","小さい時引き出し");
	}

	public void OnMemo()
	{
		room04.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false,true);
		room04.GetBgObj.ActiveStage("背景","小さい時メモ");
	}

	public void OnUpDrawer()
	{
		bg_draweropen.IsActive = true;
	}

	public void DrawerBack()
	{
		bg_draweropen.IsActive = false;
	}

	public void OnInk()
	{
		// The ink only works while pen 01 is held; it consumes pen 01 and grants pen 02.
		if(Session.GetBoolean("アイテムペン01",false))
		{
			GetItem.ItemUsed("アイテムペン01");
			GetItem.ItemGet("St4_Pen2","アイテムペン02");
			room04.GetUpScreen.Show("アイテムペン02");
		}
	}

	public void OnItemMemo()
	{
		GetItem.ItemGet("St4_Itam_Up_Memo1","アイテムメモ01");
		room04.GetUpScreen.Show("アイテムメモ01");
		// After the memo is taken, its object stays visible with its collider off, and Save stores
		// that state.
		itemmemo.IsRenderer = true;
		itemmemo.IsColl2D = false;
		itemmemo.Save();
	}

	public void OnUpItemMemo()
	{
		if(Session.GetBoolean("アイテムペン02",false))
		{
			GetItem.ItemUsed("アイテムペン02");
			GetItem.ItemUsed("アイテムメモ01");
			GetItem.ItemGet("St4_Itam_Up_Memo2","アイテムメモ02");
			// OnUpItemPen repeats this exchange, checking for memo 01 rather than pen 02, so
			// combining the items in either order gives memo 02.
			room04.GetUpScreen.SelectShow("アイテムメモ02");
			room04.GetUpScreen.Show("アイテムメモ02");
		}
	}

	public void OnUpItemPen()
	{
		if(Session.GetBoolean("アイテムメモ01",false))
		{
			GetItem.ItemUsed("アイテムペン02");
			GetItem.ItemUsed("アイテムメモ01");
			GetItem.ItemGet("St4_Itam_Up_Memo2","アイテムメモ02");
			room04.GetUpScreen.SelectShow("アイテムメモ02");
			room04.GetUpScreen.Show("アイテムメモ02");
		}
	}

	public void ClearEffect()
	{
		bg_sdooreffect.IsActive = true;
	}

	public void OnCookie()
	{
		GetItem.ItemGet("Item_Cookie","アイテムクッキー");
		room04.GetUpScreen.Show("アイテムクッキー");
		// Saving the deactivated state keeps the cookie from reappearing, alongside the separate
		// saved flag.
		cookie.IsActive = false;
		cookie.Save();
		SaveDataUtility.SetBool("クッキーゲット",true);
	}

	public void OnCard05()
	{
		// Events are locked before CardGet; this handler does not unlock them.
		room04.EventLock(true);
		card05.IsRenderer = true;
		card05.IsColl2D = false;
		card05.Save();
		room04.CardGet();
		SaveDataUtility.SetBool("カード05ゲット",true);
	}

	void GomadareFinished()
	{
		// The interstitial is shown only when the singleton instance exists.
		if(Singleton<AdInterstitial>.Instance != null)
			Singleton<AdInterstitial>.Instance.InterstitialShow();
	}
}
