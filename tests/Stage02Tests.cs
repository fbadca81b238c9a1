/*
 * Plays Stage02 to the red door and the stage clear by touch, and checks that a reload keeps the
 * state and gives the clear key when five cards are saved without it.
 */
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage02Tests : StageTest
{
	public Stage02Tests() : base("Stage02") { }

	/// <summary>
	/// Treasure box A opens for the cookie after the code 0 2 1 0 0 2, a wait, and the effect's
	/// OnEvent.
	/// </summary>
	private void BoxA()
	{
		Tap("ベース宝箱A", "宝箱A蓋");
		Keys("宝箱Aマネージャ", 0, 2, 1, 0, 0, 2);
		Do("wait 2", "anim 宝箱Aエフェクト OnEvent");
		Tap("クッキー取った後");
		Do(Close);
	}

	[Fact]
	public void PlaysToTheRedDoorAndTheStageClearByTouch()
	{
		// Locked: card 4 before the clocks, the cat's card before its paws.
		Tap("カード4枚目", "猫台座カード後");
		Tap("ベースソファ", "カード１枚目");
		// The first card stays out of reach until the sofa cushion has been tapped.
		Assert.Equal(0, Cards);
		Tap("ソファクッション");
		TakeCard("tap カード１枚目");
		Do(Back);

		Tap("ベース赤色ドア", "赤色ドア壁", "壁草");
		Do("wait 1", "anim 猫の目 OnEvent", "anim 猫の足 OnEvent", Back, Back);
		Assert.True(Shown("テーブル足跡01"));
		Tap("ベース猫");
		Keys("猫の手マネージャ", 0, 1, 1, 0, 0, 0, 1, 1, 1);
		// The code ending in 1 fails, and the one ending in 0 solves the cat paws.
		Assert.False(Saved("ねこ入力完了"));
		Keys("猫の手マネージャ", 0, 1, 1, 0, 0, 0, 1, 1, 0);
		Do("wait 2", "anim 猫エフェクト OnEvent");
		TakeCard("tap 猫台座カード後");
		Do(Back);

		BoxA();
		Do(Back);
		Tap("ベーステーブル", "ポッド");
		Do(Close);
		Tap("テーブルカップ");
		Use("アイテムポッド");
		Tap("コーヒー満タン");
		Do("wait 1", Back, Back);
		Assert.True(Saved("ポッド使用"));

		Size("アイテムクッキー", "クッキーはい");
		Tap("大きい時ベース木", "大きい時木幹", "木の扉", "人参取った後");
		Assert.Empty(Room.GetUpScreen.GetUpName);
		Tap("アップボトル取った後");
		Do(Close);
		Tap("木の扉", "人参取った後");
		Do(Close, Back, Back);
		Tap("大きい時ベースシャンデリア");
		TakeCard("tap 3枚目カード取った後");
		Size("アイテムボトル02", "ドリンクはい");
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);

		Tap("ベース時計", "時計左前");
		Press("小さい時計マネージャ/0", 3);
		Press("小さい時計マネージャ/1", 3);
		Do(Back);
		Tap("時計右前");
		Press("大時計マネージャ/0", 11);
		Press("大時計マネージャ/1", 5);
		Assert.False(Saved("時計入力完了"));
		// The clock flag is saved only after the last press on 大時計マネージャ/1 and the two-second wait.
		Press("大時計マネージャ/1");
		Do("wait 2", Back);
		Assert.True(Saved("時計入力完了"));
		Tap("ベースソファ", "ソファ背もたれ");
		TakeCard("tap カード4枚目");
		Do(Back, Back);

		Tap("ベース左側", "左側人参", "文字タップ");
		Assert.Equal("人参", Room.GetBgObj.GetBgName);
		Use("アイテム人参");
		Tap("人参使用");
		Do("wait 1");
		Tap("文字タップ");
		Assert.Equal("文字", Room.GetBgObj.GetBgName);
		Do(Back);

		Tap("ベースソファ", "ソファ背もたれ", "ソファ裏宝箱", "宝箱B蓋");
		Press("宝箱Bマネージャ/0", 4);
		Press("宝箱Bマネージャ/1");
		Press("宝箱Bマネージャ/2", 7);
		Do("wait 1", "anim 宝箱Bエフェクト OnEvent");
		TakeCard("tap カード5枚目取った後");
		KeyEvent();
		Do(Back, Back, Back);

		Tap("ベース赤色ドア");
		ClearDoor(2, "赤色ドア扉", "赤色ドアエフェクト", "クリアドア開", "赤色ドア開けた");
		Do("wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ3_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		BoxA();
		Do(Back);
		Size("アイテムクッキー", "クッキーはい");
		SaveDataUtility.SetInt("Room02カード", 5);
		Reload();
		Assert.True(Saved("宝箱入力完了"));
		Assert.True(Saved("状態変化"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Assert.Equal(new[] { "アイテムクッキー", "アイテムクリア鍵02" }, Items);
		// The cookie used to change size no longer counts as usable after the reload.
		Assert.False(Usable("アイテムクッキー"));
		Assert.True(Shown("クッキー取った後"));
	}
}
