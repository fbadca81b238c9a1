using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage04Tests : StageTest
{
	public Stage04Tests() : base("Stage04") { }

	private void Vine()
	{
		Do("Room04.OnShelf", "Room04_01.Onknife", "UIToolBar.OnUpClose");
		Use("アイテムナイフ");
		Do("Room04_01.OnWire");
	}

	private void Clock(int hour, int minute, int second)
	{
		Press("Room04Clock.OnBtn00", "時計マネージャ/0", hour);
		Press("Room04Clock.OnBtn01", "時計マネージャ/1", minute);
		Press("Room04Clock.OnBtn02", "時計マネージャ/2", second);
		Do("Room04Clock.OnOkButton", "wait 2");
	}

	[Fact]
	public void TheKnifeCutsTheVineForCard1AndHookAndStickCombineEitherWay()
	{
		Do("Room04_01.OnHook");
		Assert.Empty(Items);
		Vine();
		Assert.True(Saved("ワイヤー切った"));
		Assert.Empty(Items);
		TakeCard("Room04_01.OnCard01");
		Assert.Equal(1, Cards);

		Do("Room04_01.OnStick", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムスティック" }, Items);
		Do("Room04_01.OnHook", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムステッキホック" }, Items);
	}

	[Fact]
	public void TheHookFirstAlsoMakesTheStickWithHook()
	{
		Vine();
		Do("Room04_01.OnHook", "UIToolBar.OnUpClose", "Room04_01.OnStick", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムステッキホック" }, Items);
	}

	[Fact]
	public void ThePlateGivesCard2()
	{
		Do("Room04.OnPlate");
		Press("PlateInput.OnTenkey00", "プレートマネージャ", 2);
		Press("PlateInput.OnTenkey03", "プレートマネージャ", 2);
		Press("PlateInput.OnTenkey05", "プレートマネージャ", 3);
		Do("Room04_02.OnCard02");
		Assert.Equal(0, Cards);
		Assert.False(Saved("プレート入力完了"));
		Press("PlateInput.OnTenkey00", "プレートマネージャ");
		Do("wait 2");
		Assert.True(Saved("プレート入力完了"));
		Assert.True(Active("プレート正解後当たり"));
		TakeCard("Room04_02.OnCard02");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheClockOpensTheSideDoorWithTheBarAndCard3()
	{
		Do("Room04.OnClockBench", "Room04_03.OnClock");
		Clock(6, 1, 1);
		Assert.False(Saved("時計入力完了"));
		Clock(0, 0, 1);
		Assert.True(Saved("時計入力完了"));
		Assert.True(Active("時計針正解後"));
		Do("Room04_03.OnClockSide", "Room04_03.OnUPClockSide");
		Assert.True(Active("時計横開け"));
		Do("Room04_03.OnBar", "UIToolBar.OnUpClose");
		TakeCard("Room04_03.OnCard03");
		Assert.Equal(new[] { "アイテムバール" }, Items);
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheRodHooksTheWatchWhenTimedTheTrumpetGivesTheBottleTheBarFreesTheHat()
	{
		Vine();
		Do("Room04_01.OnHook", "UIToolBar.OnUpClose", "Room04_01.OnStick", "UIToolBar.OnUpClose");
		Do("Room04.OnClockBench", "Room04_03.OnWire", "UIToolBar.OnUpClose");
		Use("アイテムステッキホック");
		Do("ItemManager.OnItem アイテムステッキホック");
		Use("アイテムワイヤー");
		Do("Room04_03.OnStickHookUp", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテム釣竿" }, Items);

		Do("Room04.OnPond");
		Use("アイテム釣竿");
		Do("Room04_03.OnPond");
		Assert.True(Saved("釣竿セット"));
		host.Call("Room04_03.OnPond");
		host.Wait(0.5f);
		host.Call("Room04_03.OnFishRod");
		host.Settle();
		Assert.False(Saved("懐中時計ゲット"));
		host.Call("Room04_03.OnPond");
		host.Wait(1.2f);
		Assert.Equal("move", host.Get<Animator>("釣り竿02").State);
		Do("Room04_03.OnFishRod", "UIToolBar.OnUpClose");
		Assert.True(Saved("懐中時計ゲット"));
		Assert.Equal(new[] { "アイテム懐中時計" }, Items);

		Do("Room04.OnTrumpet", "Room04_04.OnTrumpet");
		Keys("トランペットマネージャ", 2, 2, 0, 1, 1, 2, 2, 0, 1, 2);
		Do("wait 1");
		Assert.True(Saved("トランペット入力完了"));
		Do("Room04_04.OnBottle", "UIToolBar.OnUpClose");
		Assert.Contains("アイテムボトル02", Items);

		Room.GetItem.ItemGet("Item_Bar", "アイテムバール");
		Do("Room04_04.OnBench", "Room04_04.OnHat");
		Assert.False(Active("帽子裏"));
		Use("アイテムバール");
		Do("Room04_04.OnLeftNail", "Room04_04.OnRightNail");
		Assert.True(Saved("両釘外した"));
		Assert.DoesNotContain("アイテムバール", Items);
		Do("Room04_04.OnHat");
		Assert.True(Active("帽子裏"));
	}

	[Fact]
	public void ThePenInTheInkWritesTheMemoAndSmallTheInkGivesCard4()
	{
		Do("Room04_04.OnPen", "UIToolBar.OnUpClose");
		Drink("Room04", "Drink");
		Assert.True(Saved("状態変化"));
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);
		Do("Room04.OnSInk");
		Use("アイテムペン01");
		Do("Room04_05.OnInk", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムペン02" }, Items);
		Do("Room04_05.OnItemMemo", "UIToolBar.OnUpClose");
		Use("アイテムメモ01");
		Do("ItemManager.OnItem アイテムメモ01");
		Use("アイテムペン02");
		Do("Room04_05.OnUpItemMemo", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムメモ02" }, Items);
		TakeCard("Room04_04.OnCard04");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void SmallTheDrawerGivesTheCookieAndCard5()
	{
		Drink("Room04", "Drink");
		Do("Room04.OnSBench", "Room04_05.OnDrawer");
		Press("Room04Drawer.OnTenkey00", "引き出しマネージャ", 2);
		Press("Room04Drawer.OnTenkey01", "引き出しマネージャ", 7);
		Press("Room04Drawer.OnTenkey02", "引き出しマネージャ", 3);
		Do("Room04Drawer.OnOkBtn 引き出しマネージャ", "wait 1");
		Assert.False(Saved("引き出し入力完了"));
		Press("Room04Drawer.OnTenkey02", "引き出しマネージャ", 1);
		Do("Room04Drawer.OnOkBtn 引き出しマネージャ", "wait 1");
		Assert.True(Saved("引き出し入力完了"));
		Assert.False(Active("引き出しマネージャ"));
		Assert.True(Active("引き出し開け"));
		Do("Room04_05.OnCookie", "UIToolBar.OnUpClose");
		TakeCard("Room04_05.OnCard05");
		Assert.Equal(new[] { "アイテムクッキー" }, Items);
		Assert.True(Usable("アイテムクッキー"));
		Assert.Equal(1, Cards);

		Drink("Room04", "Cookie");
		Assert.False(Saved("状態変化"));
		Assert.False(Usable("アイテムクッキー"));
	}

	[Fact]
	public void TheFifthCardGivesTheKeyThatOpensTheClearDoor()
	{
		Vine();
		Do("Room04.OnSDoor");
		ClearKeyOnTheDoor(4, "Room04_01.OnCard01", "Room04.OnClearDoor", "クリアドア開けた", "小さい時ドア/クリアドアエフェクト");
		Assert.True(Active("小さい時ドア開け"));
		Do("Room04.OnClearDoorOpen", "wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ5_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Do("Room04.OnClockBench", "Room04_03.OnClock");
		Clock(6, 1, 2);
		Vine();
		Drink("Room04", "Drink");
		SaveDataUtility.SetInt("Room04カード", 5);
		Reload();
		Assert.True(Saved("時計入力完了"));
		Assert.True(Active("時計正解後タップ"));
		Assert.True(Shown("ツタ取った後"));
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);
		Assert.Equal(new[] { "アイテムクリア鍵04" }, Items);
	}
}
