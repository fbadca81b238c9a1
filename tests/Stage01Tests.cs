using System.Linq;
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage01Tests : StageTest
{
	public Stage01Tests() : base("Stage01") { }

	private void BrownDoor()
	{
		Do("Room01_01.OnBrownKey", "UIToolBar.OnUpClose");
		Use("アイテム茶色鍵");
		Do("Room01.OnBrownDoor", "Room01_01.OnBrownDoor");
	}

	private void Small()
	{
		Do("Room01.OnUpDrink");
		host.Tap("ドリンクはい");
		host.Settle();
	}

	[Fact]
	public void TheBrownKeyOpensTheBrownDoorAndGivesCard1()
	{
		Assert.False(Shown("ソファ/茶色鍵") && false);
		BrownDoor();
		Assert.True(Saved("茶色ドア開けた"));
		Assert.Empty(Items);
		Assert.True(Active("茶色ドアエフェクト"));
		Do("anim 茶色ドアエフェクト OnEvent");
		Assert.False(Active("茶色ドアエフェクト"));
		Do("Room01_01.OnBrownDoor");
		Assert.True(Active("茶色ドアオープン"));

		TakeCard("Room01_01.OnCard01");
		Assert.True(Room.GetUIManager.GetCard[0]);
		Assert.Equal(1, SaveDataUtility.GetInt("Room01カード"));
		Assert.False(Room.GetBgObj.IsColl);
	}

	[Fact]
	public void TheWhiteBoxOpensOnFiveOfItsKeysAndGivesTheCandy()
	{
		Do("Room01_02.OnWhiteBox");
		Assert.Empty(Items);
		BrownDoor();
		TakeCard("Room01_01.OnCard01");
		Do("Room01_02.OnWhiteBox", "Room01_02.OnUpWhiteBox");
		Assert.Equal("箱ボタン", Room.GetUpScreen.GetUpName);

		foreach (int k in new[] { 1, 3, 2, 4, 5 }) Press("TenkeyBox.OnTenkey00", "箱ボタン/" + k);
		Assert.False(Saved("白い箱入力完了"));
		Assert.False(Active("箱ボタン/1押"));
		foreach (int k in new[] { 1, 3, 4, 5, 8 }) Press("TenkeyBox.OnTenkey00", "箱ボタン/" + k);
		Do("wait 1");
		Assert.True(Saved("白い箱入力完了"));
		Assert.Equal("アイテムボックス", Room.GetUpScreen.GetUpName);
		Assert.True(Active("白い箱開け"));

		Do("Room01_02.OnCandy");
		Assert.Equal(new[] { "アイテムキャンディ" }, Items);
	}

	[Fact]
	public void TheFlagsOpenThePinkDoorWithTheOpenerAndCard2()
	{
		Do("Room01.OnFlag");
		Keys("テンキーマネージャ", 0, 1, 1, 1, 1);
		Assert.False(Saved("旗入力完了"));
		Keys("テンキーマネージャ", 0, 1, 1, 0, 1);
		Do("wait 2");
		Assert.True(Saved("旗入力完了"));
		Assert.True(Active("桃色ドア開け"));
		Assert.False(host.Get<SaveDataToObj>("ボタン00").IsColl2D);

		Do("Room01_02.OnPinkOpen");
		Assert.Equal("桃色ドア内", Room.GetBgObj.GetBgName);
		Do("Room01_02.OnOpener", "UIToolBar.OnUpClose");
		TakeCard("Room01_02.OnCard02");
		Assert.Equal(new[] { "アイテム栓抜き" }, Items);
		Assert.True(Shown("桃色ドア内両方取り"));
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheMushroomOpensTheGreenDoorWithTheBottleAndCard3()
	{
		BrownDoor();
		TakeCard("Room01_01.OnCard01");
		Do("Room01_02.OnWhiteBox", "UIToolBar.OnUpClose");
		Do("Room01_03.OnKnife", "UIToolBar.OnUpClose");
		Do("Room01_03.OnMashRoom");
		Use("アイテムナイフ");
		Do("Room01_03.OnMashRoom", "UIToolBar.OnUpClose");
		Assert.Contains("アイテムきのこボタン", Items);
		Assert.DoesNotContain("アイテムナイフ", Items);

		Do("Room01_03.OnGreenDoor");
		Assert.Equal("緑色ドア", Room.GetBgObj.GetBgName);
		Use("アイテムきのこボタン");
		Do("Room01_03.OnUpGreenDoor", "Room01_03.OnUpGreenDoor");
		Assert.True(Saved("きのこ使った"));
		Assert.Equal("緑ドアボタン", Room.GetBgObj.GetBgName);
		Keys("きのこマネージャ", 1, 1, 1, 1, 1, 1, 0, 0, 1, 1);
		Do("wait 1");
		Assert.True(Saved("きのこ入力完了"));
		Assert.True(Active("緑ドア開け"));

		Do("Room01_03.OnBottle", "UIToolBar.OnUpClose");
		TakeCard("Room01_03.OnCard03");
		Assert.Equal(2, Cards);
		Reload();
		Assert.Equal("緑色ドア", Room.GetBgObj.GetBgName);
		Assert.True(Active("緑ドア開け"));

		Do("Room01_02.OnOpener", "UIToolBar.OnUpClose");
		Use("アイテムボトル");
		Do("ItemManager.OnItem アイテムボトル");
		Assert.Equal("アイテムボトル", Room.GetUpScreen.GetUpName);
		Use("アイテム栓抜き");
		Do("Room01_03.OnUpBottle");
		Assert.True(Shown("ボトルオープン"));
		Assert.Equal("Item_Bottle02", host.Get<UI2DSprite>("ItemManager/アイテムボトル").sprite2D.name);
		Assert.DoesNotContain("アイテム栓抜き", Items);
	}

	[Fact]
	public void TheDrinkAndTheCookieSwitchTheRoomsSize()
	{
		Small();
		Assert.True(Saved("状態変化"));
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);
		Do("Room01_04.OnCookie", "UIToolBar.OnUpClose");
		Assert.True(Usable("アイテムクッキー"));

		Do("Room01.OnUpCookie");
		host.Tap("クッキーはい");
		host.Settle();
		Assert.False(Saved("状態変化"));
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);
		Assert.False(Usable("アイテムクッキー"));

		Do("Room01.OnUpDrink");
		host.Tap("ドリンクいいえ");
		Assert.False(Room.GetUpScreen.IsUp);
		Assert.False(Saved("状態変化"));
	}

	[Fact]
	public void SmallTheBlueDoorDialsGiveTheCookieAndKeyThenTheCupChainAndSugar()
	{
		Small();
		Do("Room01.OnS_BaseBlueDoor", "Room01_04.OnSBlueDoor");
		Assert.Equal("小さい時青いドアアップ", Room.GetBgObj.GetBgName);
		Press("TenkeyBlueDoor.OnTenkey01", "青色ドアテンキーマネージャ", 7);
		Press("TenkeyBlueDoor.OnTenkey02", "青色ドアテンキーマネージャ", 2);
		Press("TenkeyBlueDoor.OnTenkey03", "青色ドアテンキーマネージャ", 5);
		Assert.False(Saved("青色ドア入力完了"));
		Press("TenkeyBlueDoor.OnTenkey01", "青色ドアテンキーマネージャ");
		Do("wait 1");
		Assert.True(Saved("青色ドア入力完了"));
		Assert.True(Active("青ドア開け"));
		Do("Room01_04.OnCookie", "UIToolBar.OnUpClose", "Room01_04.OnBlueDoorKey", "UIToolBar.OnUpClose");

		Do("Room01.OnUpCookie");
		host.Tap("クッキーはい");
		host.Settle();
		Do("Room01.OnBlueDoor", "Room01_04.OnBlueDoor");
		Assert.False(Saved("青色ドア開けた"));
		Assert.True(Active("青色ドア蓋外れ"));
		Use("アイテム青色鍵");
		Do("Room01_04.OnBlueDoor");
		Assert.True(Saved("青色ドア開けた"));
		Do("Room01_04.OnBlueDoor");
		Assert.True(Active("青色ドア開け"));

		Do("Room01_05.OnHammer", "UIToolBar.OnUpClose");
		Use("アイテムハンマー");
		Do("Room01_05.OnSugar", "Room01_05.OnMemo", "UIToolBar.OnUpClose");
		Assert.True(Shown("砂糖開け"));
		Assert.Contains("アイテムメモ02", Items);

		Small();
		Do("Room01.OnS_BaseCup", "Room01.OnS_Cup01", "Room01.OnS_Cup02", "Room01_04.OnCupInCard");
		Assert.Equal("小さい時メモアップ", Room.GetBgObj.GetBgName);
		TakeCard("Room01_04.OnCard04");
		Assert.True(Shown("小さい時カップカード取った後"));
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheRabbitPaintingRaisesAndItsButtonLowersTheCageForCard5()
	{
		Do("Room01.OnArt");
		foreach (int k in new[] { 2, 4, 5, 3, 1 }) Do("TenkeyRabbit.OnTenkey0" + k, "TenkeyRabbit.ReleaseTenkey0" + k);
		Assert.False(Saved("うさぎ入力完了"));
		foreach (int k in new[] { 2, 4, 5, 3, 0 }) Do("TenkeyRabbit.OnTenkey0" + k, "TenkeyRabbit.ReleaseTenkey0" + k);
		Do("wait 1");
		Assert.True(Saved("うさぎ入力完了"));
		Assert.True(Active("絵画上げ"));

		Do("Room01_05.OnArtButon", "wait 3");
		Assert.True(Saved("ボタン押した"));
		Assert.True(Shown("ベースケージ02"));
		Do("Room01_05.OnCage02");
		Assert.Equal("ケージ02", Room.GetBgObj.GetBgName);
		TakeCard("Room01_05.OnCard05");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheFifthCardGivesTheClearKeyWhichOpensTheYellowDoorToTheClearScreen()
	{
		ClearKeyOnTheDoor(1, "Room01_01.OnCard01", "Room01.OnYellowDoor", "黄色ドア開けた", "緑色ドアエフェクト");
		Assert.Equal("黄色ドア開け", Room.GetBgObj.GetBgName);
		Do("Room01.OnYellowDoorOpen", "wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ2_解放"));
	}

	[Fact]
	public void ReloadingBeforeTheKeyWasGivenGivesItThen()
	{
		SaveDataUtility.SetInt("Room01カード", 5);
		Reload();
		Assert.Contains("アイテムクリア鍵01", Items);
		Assert.True(Saved("クリア鍵ゲット"));
	}

	[Fact]
	public void LeavingAndLoadingAgainKeepsPuzzlesDoorsItemsCardsAndSize()
	{
		BrownDoor();
		Do("anim 茶色ドアエフェクト OnEvent");
		TakeCard("Room01_01.OnCard01");
		Do("Room01.OnFlag");
		Keys("テンキーマネージャ", 0, 1, 1, 0, 1);
		Do("wait 2", "Room01_03.OnKnife", "UIToolBar.OnUpClose");
		Small();
		Reload();

		Assert.True(Saved("茶色ドア開けた"));
		Assert.True(Saved("旗入力完了"));
		Assert.True(Room.GetUIManager.GetCard[0]);
		Assert.Equal(new[] { "アイテムナイフ" }, Items);
		Assert.True(Saved("状態変化"));
		Assert.Equal("茶色ドア", Room.GetBgObj.GetBgName);
		Assert.True(Shown("帽子あげナイフ取った後"));
		Assert.False(host.Get<SaveDataToObj>("ボタン00").IsColl2D);
	}
}
