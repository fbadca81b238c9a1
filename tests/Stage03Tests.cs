using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage03Tests : StageTest
{
	public Stage03Tests() : base("Stage03") { }

	private void Pick()
	{
		Do("Room03.OnCake", "Room03_01.OnCakeUp", "Room03_01.OnCakePic", "UIToolBar.OnUpClose");
	}

	private void Swap(int a, int b) => Do("CakeChange.OnCake0" + a, "CakeChange.OnCake0" + b);

	private void Paintings()
	{
		Do("Room03.OnPicture");
		Press("ArtTenkey.OnTenkey00", "絵画マネージャ", 2);
		Press("ArtTenkey.OnTenkey02", "絵画マネージャ", 6);
		Do("anim 絵画アニメ OnEvent", "wait 2");
		Press("ArtTenkey.OnTenkey00", "絵画マネージャ", 6);
		Press("ArtTenkey.OnTenkey01", "絵画マネージャ", 4);
		Press("ArtTenkey.OnTenkey02", "絵画マネージャ", 1);
		Do("wait 1");
	}

	[Fact]
	public void ThePickPopsTheBlueBalloonForCard1AndTheMagnifierFindsTheClover()
	{
		Pick();
		Assert.Equal(new[] { "アイテムピック" }, Items);
		Assert.True(Active("ケーキマネージャ"));
		Do("Room03.OnBalloon", "Room03_02.OnMagicGlass");
		Assert.DoesNotContain("アイテム虫眼鏡", Items);
		Use("アイテムピック");
		Do("Room03_01.OnRedBalloon");
		Assert.False(host.Get<SaveDataToObj>("赤色風船").IsActive);
		Do("Room03_01.OnBlueBallon", "wait 3");
		Do("UIAliceOption.OnGomadareFinish");
		Assert.True(Saved("青風船割"));
		Assert.Empty(Items);
		Assert.Equal(1, Cards);

		Do("Room03_02.OnMagicGlass", "UIToolBar.OnUpClose", "Room03_02.OnClover");
		Use("アイテム虫眼鏡");
		Do("Room03_02.OnUpClover");
		Assert.Equal(new[] { "アイテムクローバー01" }, Items);
	}

	[Fact]
	public void SortingTheCakesStartsTheRainWithCard2AndTheSmallKey()
	{
		Pick();
		Swap(1, 6);
		Swap(2, 9);
		Swap(3, 6);
		Assert.False(Saved("ケーキ移動完了"));
		Swap(4, 8);
		Do("wait 2");
		Assert.True(Saved("ケーキ移動完了"));
		Assert.False(Active("ケーキマネージャ"));
		Assert.Equal("ケーキボタン", Room.GetBgObj.GetBgName);
		Assert.True(Active("ケーキボタン/ケーキボタン"));

		Do("Room03_02.OnCakeBtn", "wait 4");
		Assert.True(Saved("雨降り出した"));
		Assert.True(Active("雨"));
		Assert.True(Shown("小さな鍵"));
		Do("Room03.OnFlower", "Room03_02.OnSmallKey", "UIToolBar.OnUpClose");
		TakeCard("Room03_02.OnCard02");
		Assert.Equal(new[] { "アイテムピック", "アイテム鍵" }, Items);
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void BoxAGivesTheBottleAndTheSmallDoorOpensWithCloverAndKey()
	{
		Do("Room03.OnBoxA", "Room03_03.OnBoxA");
		Assert.Equal("箱Aボタン", Room.GetBgObj.GetBgName);
		Keys("箱Aマネージャ", 1, 3, 2, 1);
		Assert.False(Saved("箱A入力完了"));
		Keys("箱Aマネージャ", 1, 3, 2, 0);
		Do("wait 2");
		Assert.True(Saved("箱A入力完了"));
		Assert.True(Active("箱A正解後開け"));
		Do("Room03_03.OnBottle", "UIToolBar.OnUpClose");

		Do("Room03.OnTable", "Room03_03.OnBackTableGlass", "Room03_03.OnTableGlass", "UIToolBar.OnUpClose", "Room03_03.OnDish");
		Use("アイテムグラス01");
		Do("Room03_03.OnUpDish");
		Assert.True(Shown("皿02透明グラス使用"));

		Drink("Room03", "Drink");
		Assert.True(Saved("状態変化"));
		Do("Room03_03.OnCookie", "UIToolBar.OnUpClose");
		Assert.True(Usable("アイテムクッキー"));
		Assert.False(Usable("アイテムボトル02"));
		Room.GetItem.ItemGet("Itam_Clover1", "アイテムクローバー01");
		Room.GetItem.ItemGet("Itam_key", "アイテム鍵");
		Do("Room03.OnSFlower", "Room03_03.OnSFlowerDoor");
		Assert.NotEqual("小さい時ドア", Room.GetBgObj.GetBgName);
		Use("アイテムクローバー01");
		Do("Room03_03.OnSFlowerDoor");
		Assert.Equal("小さい時ドア", Room.GetBgObj.GetBgName);
		Use("アイテム鍵");
		Do("Room03_03.OnSDoorup");
		Assert.True(Saved("小さなドア開"));
		Do("Room03_03.OnSDoorup");
		Assert.True(Active("小さい時ドア/小さい時ドア"));
		Do("Room03_03.OnScop", "UIToolBar.OnUpClose");
		TakeCard("Room03_03.OnCard03");
		Assert.Contains("アイテムスコップ", Items);
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void ThePaintingsOpenTheDrawerShowTheMarkAndTheTowelBlacksTheTable()
	{
		Do("Room03.OnPicture");
		Press("ArtTenkey.OnTenkey00", "絵画マネージャ", 2);
		Press("ArtTenkey.OnTenkey02", "絵画マネージャ", 5);
		Assert.False(Saved("絵画01入力完了"));
		Press("ArtTenkey.OnTenkey02", "絵画マネージャ", 1);
		Do("wait 1");
		Assert.True(Saved("絵画01入力完了"));
		Assert.Equal("move", host.Get<Animator>("絵画アニメ").State);
		Do("anim 絵画アニメ OnEvent", "wait 2");
		Assert.True(Active("引き出し開け"));
		Press("ArtTenkey.OnTenkey00", "絵画マネージャ", 6);
		Press("ArtTenkey.OnTenkey01", "絵画マネージャ", 4);
		Press("ArtTenkey.OnTenkey02", "絵画マネージャ", 1);
		Do("wait 1");
		Assert.True(Saved("絵画02入力完了"));
		Assert.True(Shown("絵画マーク"));

		Do("Room03_04.OnDrawer", "Room03_04.OnTowel", "UIToolBar.OnUpClose", "Room03_04.OnTable");
		Use("アイテムタオル");
		Do("Room03_04.OnUpTable", "wait 2");
		Assert.True(Saved("黒テーブル"));
		Assert.True(Shown("黒テーブル"));
		Assert.Empty(Items);
	}

	[Fact]
	public void WithTheSecondPaintingAndTheShovelTheGroundGivesCard4()
	{
		Room.GetItem.ItemGet("Item_Scop", "アイテムスコップ");
		Use("アイテムスコップ");
		Do("Room03_04.OnGrand");
		Assert.False(Saved("土堀り"));
		Paintings();
		Use("アイテムスコップ");
		Do("Room03_04.OnGrand");
		Assert.True(Saved("土堀り"));
		Do("Room03_04.OnGrand");
		Assert.Equal("土", Room.GetBgObj.GetBgName);
		Do("Room03_04.OnGrandCardAfter");
		Assert.True(Saved("土掘った"));
		Assert.Empty(Items);
		TakeCard("Room03_04.OnCard04");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void BoxBPlaysTheSunRainbowAndBudAndSmallTheRainbowGivesCard5()
	{
		Do("Room03.OnBoxB", "Room03_05.OnUpBoxB");
		Keys("箱Bマネージャ", 5, 4, 8);
		Assert.False(Saved("箱B入力完了"));
		Keys("箱Bマネージャ", 5, 4, 9);
		Do("wait 2");
		Assert.True(Saved("箱B入力完了"));
		Assert.True(Shown("箱B開"));
		Do("Room03_05.OnBoxBSwitch", "wait 8");
		Assert.True(Saved("箱Bボタン押した"));
		Assert.Equal(1f, host.Get<TweenAlpha>("ベース虹").value);
		Assert.True(Active("小さい時芽伸び"));

		Drink("Room03", "Drink");
		Do("Room03_05.OnBud");
		Assert.True(Active("虹かかり"));
		Do("Room03_05.OnRainbow");
		Assert.Equal("小さい時虹02", Room.GetBgObj.GetBgName);
		TakeCard("Room03_05.OnCard05");
		Assert.Equal(1, Cards);
	}

	[Fact]
	public void TheFifthCardGivesTheKeyThatOpensTheClearDoor()
	{
		ClearKeyOnTheDoor(3, "Room03_02.OnCard02", "Room03.OnClearDoor", "クリアドア開けた", "扉/クリアドアエフェクト");
		Assert.True(Active("扉/クリアドア"));
		Do("Room03.OnOpenClearDoor", "wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ4_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Paintings();
		Drink("Room03", "Drink");
		SaveDataUtility.SetInt("Room03カード", 5);
		Reload();
		Assert.True(Saved("絵画02入力完了"));
		Assert.True(Active("絵画2回入力後"));
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);
		Assert.Contains("アイテムクリア鍵03", Items);
	}
}
