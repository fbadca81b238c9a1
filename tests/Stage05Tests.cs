using System.Linq;
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage05Tests : StageTest
{
	public Stage05Tests() : base("Stage05") { }

	private void Dials(string widget, params int[] turns)
	{
		for (int i = 0; i < turns.Length; i++) Press(widget + ".OnTenkey0" + i, widget == "BlackBoxInput" ? "黒箱マネージャ" : widget == "KeyInput" ? "南京錠マネージャ" : widget == "CurtainBoxInput" ? "カーテン箱マネージャ" : "フラミンゴ01マネージャ", turns[i]);
	}

	private void Spade()
	{
		Do("Room05_02.OnCenterBlackBox");
		Dials("BlackBoxInput", 8, 6, 9);
		Do("BlackBoxInput.OnOkBtn 黒箱マネージャ", "wait 2", "Room05_02.OnBlackBoxAfter", "Room05_02.OnItemSpade", "UIToolBar.OnUpClose");
	}

	[Fact]
	public void TheFlamingosOpenTheGateAndTheKingGivesCard1AfterItsWait()
	{
		Do("Room05_01.OnFramingoBtn");
		Press("FramingoInput.OnTenkey03", "フラミンゴ01マネージャ");
		Dials("FramingoInput", 1, 0, 1);
		Assert.NotEqual("move", host.Get<Animator>("フラミンゴアニメ").State);
		Press("FramingoInput.OnTenkey03", "フラミンゴ01マネージャ", 9);
		Do("wait 1");
		Assert.Equal("move", host.Get<Animator>("フラミンゴアニメ").State);
		Do("anim フラミンゴアニメ OnEvent", "wait 3");
		Assert.True(Saved("ゲート開き"));
		Assert.True(Active("フラミンゴ02"));
		Assert.True(Shown("ゲート02"));

		Do("Room05_01.OnChess", "Room05_01.OnPinkKing", "wait 2");
		Assert.True(Room.GetBgObj.IsColl);
		Do("wait 3");
		Assert.False(Room.GetBgObj.IsColl);
		Assert.True(host.Get<SaveDataToObj>("チェス/カード01").IsColl2D);
		TakeCard("Room05_01.OnCard01");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheDirtCardsCombineAndTheirHalvesDragWithinTheTarget()
	{
		Do("Room05_02.OnRightDirtCard", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムカード01" }, Items);
		Do("Room05_02.OnLeftDirtCard", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムカード03" }, Items);

		Do("UpScreenManager.Show アイテムカード03");
		Transform card = host.Find("アイテムカード03/カード01").transform, target = host.Find("ターゲット").transform;
		Input.SetTouch(card.position, TouchPhase.Began);
		World.Step();
		host.Call("Room05_02.OnUpCard01");
		Input.SetTouch(card.position + new Vector3(100f, 100f, 0f), TouchPhase.Moved);
		World.Step();
		host.Call("Room05_02.DrugUpCard01");
		Assert.Equal(target.position.x + 2f, card.position.x, 3);
		Assert.Equal(target.position.y + 2f, card.position.y, 3);
		Assert.False(host.Get<SaveDataToObj>("アイテムカード03/カード02").IsColl2D);
		host.Call("Room05_02.ReleaseUpCard01");
		Assert.True(host.Get<SaveDataToObj>("アイテムカード03/カード02").IsColl2D);
	}

	[Fact]
	public void TheBlackBoxSpadeOpensTheRedBoxWithCard2ThenTheBrush()
	{
		Do("Room05_02.OnCenterBlackBox");
		Dials("BlackBoxInput", 8, 6, 8);
		Do("BlackBoxInput.OnOkBtn 黒箱マネージャ", "wait 1");
		Assert.False(Saved("黒箱入力完了"));
		Press("BlackBoxInput.OnTenkey02", "黒箱マネージャ", 1);
		Do("BlackBoxInput.OnOkBtn 黒箱マネージャ", "wait 2");
		Assert.True(Saved("黒箱入力完了"));
		Assert.True(Active("黒箱開け"));
		Do("Room05_02.OnItemSpade", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムスペード" }, Items);

		Do("Room05_02.OnBlush");
		Assert.Equal(new[] { "アイテムスペード" }, Items);
		Use("アイテムスペード");
		Do("Room05_02.OnRightTrumpman", "wait 3");
		Assert.True(Saved("パーツセット"));
		Assert.True(Active("赤箱開け"));
		Do("Room05_02.OnRightRedBox");
		TakeCard("Room05_02.OnCard02");
		Assert.Equal(1, Cards);
		Do("Room05_02.OnBlush", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテム筆01" }, Items);
	}

	[Fact]
	public void TheBrushInTheBucketPaintsTheWhiteRose()
	{
		Room.GetItem.ItemGet("Item_Brush1", "アイテム筆01");
		Do("Room05_03.OnBucket");
		Use("アイテム筆01");
		Do("Room05_03.OnBucketUp", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテム筆02" }, Items);
		Do("Room05_03.OnLeftPlant");
		Use("アイテム筆02");
		Do("Room05_03.OnWhiteRose");
		Assert.Empty(Items);
		Assert.True(Shown("バラ塗った後"));
		Assert.True(host.Get<SaveDataToObj>("赤色ペンキ").IsColl2D);
	}

	[Fact]
	public void TheCardTogglesOpenTheCurtainForCard3AndTheCurtainBoxGivesCard4()
	{
		Do("Room05_03.OnTrump");
		foreach (int b in new[] { 1, 4, 5, 6 }) Do("TrumpInput.OnTenkey0" + b + " トランプマネージャ/" + b);
		Assert.False(Saved("カーテン開き"));
		Do("TrumpInput.OnTenkey06 トランプマネージャ/6", "wait 2");
		Assert.True(Saved("カーテン開き"));
		Assert.True(Active("トランプ正解後"));
		Do("Room05_03.OnCurtain");
		Assert.Equal("カーテン", Room.GetBgObj.GetBgName);
		TakeCard("Room05_03.OnCard03");

		Do("Room05_04.OnCurtainBox");
		Dials("CurtainBoxInput", 1, 9, 10, 7);
		Assert.False(Saved("カーテン箱入力完了"));
		Press("CurtainBoxInput.OnTenkey03", "カーテン箱マネージャ");
		Do("wait 1", "Room05_04.OnCurtainBoxOpen");
		Assert.True(Saved("カーテン箱入力完了"));
		Assert.True(Active("カーテン箱開け"));
		TakeCard("Room05_04.OnCard04");
		Assert.Equal(2, Cards);
	}

	[Fact]
	public void ThePadlockFreesTheChairAndTheRightHeartGivesCard5()
	{
		Do("Room05_05.OnBChair");
		Assert.Equal("move", host.Get<Animator>("大きい時玉座アニメ").State);
		Do("Room05_05.OnKey");
		Dials("KeyInput", 7, 1, 9, 3);
		Do("KeyInput.OnOkBtn 南京錠マネージャ", "wait 1");
		Assert.False(Saved("南京錠入力完了"));
		Press("KeyInput.OnTenkey03", "南京錠マネージャ");
		Do("KeyInput.OnOkBtn 南京錠マネージャ", "wait 2");
		Assert.True(Saved("南京錠入力完了"));
		Assert.Equal("玉座下", Room.GetBgObj.GetBgName);
		Do("Room05_05.OnBChair", "Room05_05.OnItemHeart", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムハート01" }, Items);

		Do("Room05_05.OnCrown");
		Use("アイテムハート01");
		Do("Room05_05.OnUpCrown", "wait 1.5", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムハート01" }, Items);
		Assert.False(Active("分厚いハート使用時"));

		Spade();
		Do("Room05_02.OnCenterBlackBox");
		Use("アイテムハート01");
		Do("Room05_05.OnBlackBoxHeartSet", "Room05_05.OnMallet", "wait 1", "UIToolBar.OnUpClose");
		Assert.True(Saved("ハートゲット"));
		Assert.Contains("アイテムハート02", Items);
		Do("Room05_05.OnCrown");
		Use("アイテムハート02");
		Do("Room05_05.OnUpCrown", "wait 1.5");
		Assert.Equal(1f, host.Get<TweenAlpha>("王冠/カード05").value);
		TakeCard("Room05_05.OnCard05");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void LargeTheBottleAndSmallTheCookie()
	{
		Drink("Room05", "Cookie");
		Assert.True(Saved("状態変化"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Do("Room05_05.OnDoorTop", "Room05_05.OnBottle", "UIToolBar.OnUpClose");
		Assert.True(Usable("アイテムボトル02"));
		Drink("Room05", "Drink");
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);
		Assert.False(Usable("アイテムボトル02"));
		Do("Room05_05.OnCurtainUnder", "Room05_05.OnCookie", "UIToolBar.OnUpClose");
		Assert.True(Usable("アイテムクッキー"));
	}

	[Fact]
	public void TheFifthCardGivesTheKeyAndTheEndingReportsTheClearAndLoadsResult()
	{
		ClearKeyOnTheDoor(5, "Room05_03.OnCard03", "Room05.OnClearDoor", "クリアドア開けた", "玉座/クリアドアエフェクト");
		Assert.True(Active("玉座奥ドア開け"));
		Do("Room05.OnClearDoorOpen", "wait 6");
		Assert.Equal(new[] { "Result" }, World.LoadedScenes);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ5_クリア"));
		var sent = ActTransmission.DataTransmission.Sent.Last();
		Assert.Equal(("clearstage", (object)5), (sent.Key, sent.Value));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Do("Room05_03.OnTrump");
		foreach (int b in new[] { 1, 4, 5 }) Do("TrumpInput.OnTenkey0" + b + " トランプマネージャ/" + b);
		Do("wait 2");
		Drink("Room05", "Cookie");
		SaveDataUtility.SetInt("Room05カード", 5);
		Reload();
		Assert.True(Saved("カーテン開き"));
		Assert.True(Active("トランプ正解後"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Assert.Equal(new[] { "アイテムクリア鍵05" }, Items);
	}
}
