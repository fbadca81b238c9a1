using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage02Tests : StageTest
{
	public Stage02Tests() : base("Stage02") { }

	private void Clock(string manager, int blue, int red)
	{
		Press("ClockMove.OnBtn00", manager + "/0", blue);
		Press("ClockMove.OnBtn01", manager + "/1", red);
	}

	[Fact]
	public void TheCushionShowsCard1()
	{
		Do("Room02.OnBaseSofa", "Room02.OnCussion");
		Assert.True(Active("ソファクッションあげ"));
		TakeCard("Room02_01.OnCard01");
		Assert.True(Shown("カード１枚目"));
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheWallShowsTheCatAndTheFootprintsThenThePawsGiveCard2()
	{
		Do("Room02_02.OnWall");
		Assert.Equal("move", host.Get<Animator>("壁草").State);
		Do("Room02_02.OnUpWall", "wait 1");
		Assert.True(Active("猫の顔"));
		Assert.Equal("move", host.Get<Animator>("猫の目").State);
		Do("anim 猫の目 OnEvent");
		Assert.False(Active("猫の顔"));
		Do("anim 猫の足 OnEvent");
		Assert.True(Shown("足跡後"));
		Assert.True(Shown("テーブル足跡01"));
		Assert.False(Shown("テーブル足跡02"));
		Assert.False(Room.GetBgObj.IsColl);

		Do("Room02.OnBaseCat");
		Keys("猫の手マネージャ", 0, 1, 1, 0, 0, 0, 1, 1, 1);
		Assert.False(Saved("ねこ入力完了"));
		Keys("猫の手マネージャ", 0, 1, 1, 0, 0, 0, 1, 1, 0);
		Do("wait 2");
		Assert.True(Saved("ねこ入力完了"));
		Assert.False(Active("猫左手"));
		TakeCard("Room02_02.OnCard02");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void BoxAGivesTheCookieAndThePotFillsTheCup()
	{
		Do("Room02.OnBaseBox01", "Room02_03.OnUpBox");
		Assert.Equal("宝Aボタン", Room.GetBgObj.GetBgName);
		Keys("宝箱Aマネージャ", 0, 2, 1, 0, 0, 1);
		Assert.False(Saved("宝箱入力完了"));
		Keys("宝箱Aマネージャ", 0, 2, 1, 0, 0, 2);
		Do("wait 2");
		Assert.True(Saved("宝箱入力完了"));
		Assert.True(Active("宝箱A開"));
		Do("Room02_03.OnCookie", "UIToolBar.OnUpClose");
		Assert.Contains("アイテムクッキー", Items);

		Do("Room02.OnBaseTable", "Room02_03.OnPod", "UIToolBar.OnUpClose");
		Assert.True(Shown("ポッド"));
		Do("Room02.OnBaseCup");
		Use("アイテムポッド");
		Do("Room02_03.OnUpCup", "wait 1");
		Assert.True(Active("コーヒー煙"));
		Assert.True(Shown("コーヒー注いだ後"));
		Assert.True(Saved("ポッド使用"));
		Assert.DoesNotContain("アイテムポッド", Items);
	}

	[Fact]
	public void LargeTheTreeGivesTheBottleTheWoodDoorTheCarrotTheLightCard3()
	{
		Drink("Room02", "Cookie");
		Assert.True(Saved("状態変化"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Do("Room02.OnBigTree", "Room02_03.OnUpWood", "Room02_05.OnWoodDoor");
		Assert.False(Active("隠し扉"));
		Do("Room02_03.OnBottle", "UIToolBar.OnUpClose", "Room02_05.OnWoodDoor");
		Assert.True(Active("隠し扉"));
		Do("Room02_05.OnCarrot", "UIToolBar.OnUpClose");
		Assert.Equal(new[] { "アイテムボトル02", "アイテム人参" }, Items);
		Assert.True(Usable("アイテムボトル02"));

		Do("Room02.OnBigLight");
		TakeCard("Room02_03.OnCard03");
		Assert.True(Shown("3枚目カード取った後"));
		Assert.Equal(1, Cards);

		Drink("Room02", "Drink");
		Assert.False(Saved("状態変化"));
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);
		Assert.False(Usable("アイテムボトル02"));
	}

	[Fact]
	public void TheClocksMakeTheBirdDropCard4AndTheCarrotBringsTheRabbit()
	{
		Do("Room02.OnBaseWatch", "Room02.OnWatchLeft");
		Clock("小さい時計マネージャ", 3, 3);
		Do("Room02.OnWatchRight");
		Clock("大時計マネージャ", 11, 5);
		Assert.False(Saved("時計入力完了"));
		Press("ClockMove.OnBtn01", "大時計マネージャ/1");
		Do("wait 2");
		Assert.True(Saved("時計入力完了"));
		Assert.True(Active("時計左後"));
		Assert.True(Shown("鳥カード落ちた後"));
		Do("Room02_04.OnSofaBack");
		TakeCard("Room02_04.OnCard04");
		Assert.False(Shown("カード4枚目"));
		Assert.Equal(1, Cards);

		Drink("Room02", "Cookie");
		Do("Room02.OnBigTree", "Room02_03.OnUpWood", "Room02_03.OnBottle", "UIToolBar.OnUpClose", "Room02_05.OnCarrot", "UIToolBar.OnUpClose");
		Drink("Room02", "Drink");
		Do("Room02.OnBaseLeft", "Room02.OnBaseCarrot");
		Use("アイテム人参");
		Do("Room02_05.OnSideWallCarrot", "wait 1");
		Assert.True(Saved("人参使用"));
		Assert.True(Shown("うさぎ人参"));
		Assert.True(host.Get<SaveDataToObj>("文字タップ").IsColl2D);
	}

	[Fact]
	public void BoxBGivesCard5()
	{
		Do("Room02.OnBaseBox02", "Room02_05.OnTreasureB");
		Assert.Equal("宝Bボタン", Room.GetBgObj.GetBgName);
		Press("BoxBInput.OnTenkey03", "宝箱Bマネージャ", 1);
		Press("BoxBInput.OnTenkey00", "宝箱Bマネージャ", 4);
		Press("BoxBInput.OnTenkey01", "宝箱Bマネージャ", 1);
		Press("BoxBInput.OnTenkey02", "宝箱Bマネージャ", 7);
		Assert.False(Saved("宝箱B入力完了"));
		Press("BoxBInput.OnTenkey03", "宝箱Bマネージャ", 9);
		Do("wait 1");
		Assert.True(Saved("宝箱B入力完了"));
		Assert.True(Active("宝箱B開"));
		TakeCard("Room02_05.OnCard05");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheFifthCardGivesTheKeyThatOpensTheRedDoorToTheClearScreen()
	{
		ClearKeyOnTheDoor(2, "Room02_01.OnCard01", "Room02.OnUpRedDoor", "赤色ドア開けた", "赤色ドアエフェクト");
		Assert.True(Active("クリアドア開"));
		Do("Room02.OnRedDoorOpen", "wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ3_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Do("Room02.OnBaseBox01", "Room02_03.OnUpBox");
		Keys("宝箱Aマネージャ", 0, 2, 1, 0, 0, 2);
		Do("wait 2", "Room02_03.OnCookie", "UIToolBar.OnUpClose");
		Drink("Room02", "Cookie");
		SaveDataUtility.SetInt("Room02カード", 5);
		Reload();
		Assert.True(Saved("宝箱入力完了"));
		Assert.True(Saved("状態変化"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Assert.Equal(new[] { "アイテムクッキー", "アイテムクリア鍵02" }, Items);
		Assert.False(Usable("アイテムクッキー"));
		Assert.True(Shown("クッキー取った後"));
	}
}
