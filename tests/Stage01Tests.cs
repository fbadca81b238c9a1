/*
 * Plays Stage01 through the helpers of StageTest. One test goes from the title to the stage clear
 * by touch alone; the others check buttons that must not answer, the clear key given on reload,
 * and what a reload keeps.
 */
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage01Tests : StageTest
{
	public Stage01Tests() : base("Stage01") { }

	private void BrownDoor()
	{
		// The brown door route: the key under the cushion is used on the door, and the door opens
		// only after its effect animation sends OnEvent.
		Tap("ベースソファ", "クッション", "茶色鍵");
		Do(Close, Back);
		Tap("ベース茶色ドア");
		Use("アイテム茶色鍵");
		Tap("茶色ドア扉");
		Do("anim 茶色ドアエフェクト OnEvent");
		Tap("茶色ドア扉");
	}

	[Fact]
	public void PlaysFromTheTitleToTheStageClearByTouch()
	{
		Do("load Home", "Home.GameStart");
		// Locked: the key under the cushion, card 04 before the cup chain.
		Tap("茶色鍵", "小さい時カップカード取った後");
		// Both taps in the locked line must leave the item bar and the card count untouched.
		Assert.Empty(Items);
		Assert.Equal(0, Cards);

		BrownDoor();
		TakeCard("tap 茶色ドアカード取った後");
		Tap("茶色ドア箱取った後", "白い箱開け");
		Assert.Equal(new[] { "アイテムボックス" }, Items);
		Tap("白い箱");
		Keys("箱ボタン", 1, 3, 4, 5, 8);
		Do("wait 1");
		Tap("白い箱開け");
		Assert.Equal(new[] { "アイテムキャンディ" }, Items);
		Tap("キャンディ");
		Assert.Equal("アイテムキャンディアップ", Room.GetUpScreen.GetUpName);
		Tap("キャンディ棒");
		Assert.Equal("アイテムキャンディ", Room.GetUpScreen.GetUpName);
		Do(Close, Back);

		Tap("ベースフラッグ");
		// A wrong code leaves the flag puzzle unsolved; only 0 1 1 0 1 sets 旗入力完了.
		Keys("テンキーマネージャ", 0, 1, 1, 1, 1);
		Assert.False(Saved("旗入力完了"));
		Keys("テンキーマネージャ", 0, 1, 1, 0, 1);
		Do("wait 2", Back, "anim 桃色ドアエフェクト OnEvent");
		Tap("ベース桃色ドア", "桃色ドア扉", "桃色ドア内栓抜き取り");
		Do(Close);
		TakeCard("tap 桃色ドア内カード取り");
		Do(Back, Back);

		Tap("ベース棚", "棚帽子", "帽子本体", "帽子あげナイフ取った後");
		Do(Close, Back, Back);
		Tap("ベースキノコ");
		Use("アイテムナイフ");
		Tap("キノコ本体");
		Do(Close, Back);
		Tap("ベース茶色ドア", "茶色ドア扉", "茶色緑ドアボタン");
		Use("アイテムきのこボタン");
		Tap("緑色ドア/緑ドアボタン", "緑色ドア/緑ドアボタン");
		Keys("きのこマネージャ", 1, 0, 0, 1, 1);
		Do("wait 1", "anim 緑色ドアエフェクト OnEvent");
		Tap("緑ドアボトル取った後");
		Do(Close);
		TakeCard("tap 緑ドアカード取った後");
		Assert.Equal(3, Cards);

		Look("アイテムボトル");
		Tap("ボトルオープン");
		// Without the bottle opener, the drink choice never opens.
		Assert.False(Room.GetUpScreen.GetUpName == "ドリンク選択");
		Use("アイテム栓抜き");
		Tap("ボトル", "ボトルオープン", "ドリンクいいえ");
		Assert.False(Saved("状態変化"));
		Look("アイテムボトル");
		Tap("ボトルオープン", "ドリンクはい");
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);

		Tap("小さい背景青いドア", "青ドア扉");
		Press("青色ドアテンキーマネージャ/1", 8);
		Press("青色ドアテンキーマネージャ/2", 2);
		Press("青色ドアテンキーマネージャ/3", 5);
		Do("wait 1");
		Tap("青ドアアイテム取った後");
		Do(Close, Back);
		Tap("小さい背景カップ", "小さい時カップ01奥", "小さい時カップ02奥");
		TakeCard("tap 小さい時カップカード取った後");

		Look("アイテムクッキー");
		Tap("クッキー", "クッキーはい");
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);
		Tap("ベース青色ドア", "青色ドア扉", "青色ドア鍵取った後");
		Do(Close);
		Use("アイテム青色鍵");
		Tap("青色ドア扉");
		Do("anim 青色ドアエフェクト OnEvent");
		Tap("青色ドア扉", "青色ドアハンマー取った後");
		Do(Close, Back);
		// The memo lies under the sugar until the hammer breaks it.
		Tap("ベースソファ", "ソファ砂糖", "砂糖メモ取った後");
		// Before the hammer is used the memo cannot be taken; after it, the test taps the memo
		// twice before it lands in the items.
		Assert.DoesNotContain("アイテムメモ02", Items);
		Use("アイテムハンマー");
		Tap("砂糖メモ取った後", "砂糖メモ取った後");
		Assert.Contains("アイテムメモ02", Items);
		Do(Close, Back, Back);

		Tap("ベース絵画", "絵画テンキー02", "絵画テンキー04", "絵画テンキー05", "絵画テンキー03", "絵画テンキー01");
		// The same sequence ending in 01 fails, and the one ending in 00 solves the painting.
		Assert.False(Saved("うさぎ入力完了"));
		Tap("絵画テンキー02", "絵画テンキー04", "絵画テンキー05", "絵画テンキー03", "絵画テンキー00");
		Do("wait 1");
		Tap("絵画ボタン押");
		Do("wait 3", Back);
		Tap("ベースケージタップ02");
		TakeCard("tap ケージカード取った後");
		// After the cage card, the clear key must be in the items once KeyEvent has run.
		KeyEvent();
		Assert.Contains("アイテムクリア鍵01", Items);

		Do(Back);
		Use("アイテムクリア鍵01");
		Tap("ベース黄色ドア", "ベース黄色ドア", "黄色ドア出口");
		Do("wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ2_解放"));
	}

	[Fact]
	public void AHiddenButtonOrOneWithItsColliderOffTakesNoPress()
	{
		// Neither the stage clear Next button at the start nor the toolbar Home button after the
		// first card may change anything.
		Assert.Equal("(no change)", host.Execute("call UIStageClear.OnNext"));
		BrownDoor();
		Do("tap 茶色ドアカード取った後", "wait 1");
		Assert.True(Active("TopHome"));
		Assert.Equal("(no change)", host.Execute("call UIToolBar.OnHome"));
	}

	[Fact]
	public void ReloadingBeforeTheKeyWasGivenGivesItThen()
	{
		// A card count of 5 saved without the key makes the reload give the clear key and save
		// クリア鍵ゲット.
		SaveDataUtility.SetInt("Room01カード", 5);
		Reload();
		Assert.Contains("アイテムクリア鍵01", Items);
		Assert.True(Saved("クリア鍵ゲット"));
	}

	[Fact]
	public void LeavingAndLoadingAgainKeepsPuzzlesDoorsItemsCardsAndSize()
	{
		Assert.False(Active("BgUpClose"));
		BrownDoor();
		TakeCard("tap 茶色ドアカード取った後");
		Do(Back);
		Tap("ベースフラッグ");
		Keys("テンキーマネージャ", 0, 1, 1, 0, 1);
		Do("wait 2", Back, Back);
		Tap("ベース棚", "棚帽子", "帽子本体", "帽子あげナイフ取った後");
		Do(Close);
		Reload();

		Assert.True(Saved("茶色ドア開けた"));
		Assert.True(Saved("旗入力完了"));
		Assert.True(Room.GetUIManager.GetCard[0]);
		Assert.Equal(new[] { "アイテムナイフ" }, Items);
		Assert.Equal("茶色ドア", Room.GetBgObj.GetBgName);
		Assert.True(Active("BgUpClose"));
		Assert.True(Shown("帽子あげナイフ取った後"));
		// The collider of ボタン00 stays off after the reload.
		Assert.False(host.Get<SaveDataToObj>("ボタン00").IsColl2D);
	}
}
