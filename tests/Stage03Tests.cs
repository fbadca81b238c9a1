/*
 * Plays Stage03 from a clean start through its whole puzzle chain to the clear door, then checks
 * that a reload restores saved progress and hands over the clear key. Every step goes through
 * helpers inherited from StageTest, such as Tap, Press, Use, Size, Keys and Do. Each step taps on
 * objects that the steps before it have revealed, so the order of the calls is the solution order.
 * Asserts placed between steps check that a puzzle stays unsolved until its last input.
 */
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage03Tests : StageTest
{
	public Stage03Tests() : base("Stage03") { }

	/// <summary>
	/// Solves the paintings in two rounds: dials 0 and 2 first, then dials 0, 1 and 2. The painting
	/// animation event is raised by hand between the rounds, and the waits around it let the first
	/// round finish before the second begins.
	/// </summary>
	private void Paintings()
	{
		Tap("ベース絵画");
		Press("絵画マネージャ/0", 2);
		Press("絵画マネージャ/2", 6);
		Do("wait 1", "anim 絵画アニメ OnEvent", "wait 2");
		Press("絵画マネージャ/0", 6);
		Press("絵画マネージャ/1", 4);
		Press("絵画マネージャ/2");
		Do("wait 1");
	}

	[Fact]
	public void PlaysToTheClearDoorAndTheStageClearByTouch()
	{
		// Locked: box B's switch before its code, card 2 and the small key before the rain.
		Tap("ベース箱B", "箱Bボタン押");
		Do(Back);
		Tap("ベースフラワー", "カード02", "小さな鍵");
		// The locked taps must have given nothing, neither an item nor a card.
		Assert.Empty(Items);
		Assert.Equal(0, Cards);
		Do(Back);

		Tap("ベースケーキ", "ケーキピック取る前", "ケーキピック取得後");
		Do(Close, Back);
		// After these six taps ケーキ移動完了 must still be unsaved; the cake order is only complete once
		// 4 and 8 are tapped as well.
		foreach (int k in new[] { 1, 6, 2, 9, 3, 6 }) Tap("ケーキマネージャ/" + k);
		Assert.False(Saved("ケーキ移動完了"));
		Tap("ケーキマネージャ/4", "ケーキマネージャ/8");
		Do("wait 2", "anim ケーキエフェクト OnEvent");
		Tap("ケーキボタン/ケーキボタン");
		// Closed during the rain: the button is back and starts it again.
		Do("wait 1");
		Reload();
		Tap("ベースケーキ", "ケーキ並び替え後", "ケーキボタン/ケーキボタン");
		Do("wait 4", Back, Back);
		Tap("ベースフラワー", "小さな鍵");
		Do(Close);
		// After the rain the small key could be taken, and card 2 is now picked up by tapping it.
		TakeCard("tap カード02");
		Do(Back);

		Tap("ベース風船", "虫眼鏡取った後");
		// Tapping 虫眼鏡取った後 before the pick is used on the balloons must not give アイテム虫眼鏡.
		Assert.DoesNotContain("アイテム虫眼鏡", Items);
		Use("アイテムピック");
		Tap("赤色風船", "青色風船");
		// The card panel's finish handler is called directly after the wait so that play can go
		// on.
		Do("wait 3", "UIAliceOption.OnGomadareFinish");
		Tap("虫眼鏡取った後");
		Do(Close, Back);
		Tap("ベースクローバー", "クローバー草");
		Use("アイテム虫眼鏡");
		Tap("クローバー葉", "クローバー01");
		// After the clover taps the open close-up must be アイテムクローバー02.
		Assert.Equal("アイテムクローバー02", Room.GetUpScreen.GetUpName);
		Do(Close, Back, Back);

		Tap("ベース箱A", "箱A蓋");
		// The code 1,3,2,1 leaves 箱A入力完了 unsaved; the box's effect follows the code 1,3,2,0.
		Keys("箱Aマネージャ", 1, 3, 2, 1);
		Assert.False(Saved("箱A入力完了"));
		Keys("箱Aマネージャ", 1, 3, 2, 0);
		Do("wait 2", "anim 箱Aエフェクト OnEvent");
		Tap("箱A開");
		Do(Close, Back);
		Tap("ベースケーキ", "ケーキテーブル", "テーブルカップへ", "透明カップ取得後", "グラス01");
		Assert.Equal("アイテムグラス02", Room.GetUpScreen.GetUpName);
		Do(Close, Back, Back, Back);
		Tap("ベース皿", "皿奥");
		Use("アイテムグラス01");
		Tap("皿02透明グラス使用");
		Assert.True(Shown("皿02透明グラス使用"));
		Do(Back, Back);

		Paintings();
		Assert.True(Shown("絵画マーク"));
		Tap("絵画下", "引き出し", "タオル取った後");
		Do(Close, Back, Back);
		Tap("ベースケーキ", "ケーキテーブル", "テーブル上");
		Use("アイテムタオル");
		Tap("テーブルアップ黒");
		Do("wait 2", Back, Back, Back);
		Assert.True(Shown("黒テーブル"));

		// Taking the drink moves play onto the 小さい backgrounds, and the cookie later moves it
		// back, so the order of these two calls decides which scene's objects can be tapped.
		Size("アイテムボトル02", "ドリンクはい");
		Tap("小さい背景テーブル", "小さい時クッキー");
		Do(Close, Back);
		Tap("小さい背景花", "小さい時花扉");
		Assert.Equal("小さい時花", Room.GetBgObj.GetBgName);
		Use("アイテムクローバー01");
		Tap("小さい時花扉");
		Use("アイテム鍵");
		Tap("小さい時ドア扉");
		Do("anim 小さい時ドアエフェクト OnEvent");
		Tap("小さい時ドア扉", "スコップ取った後");
		Do(Close);
		TakeCard("tap カード03");
		Do(Back, Back);

		Size("アイテムクッキー", "クッキーはい");
		Use("アイテムスコップ");
		Tap("ベース土出現", "ベース土出現");
		TakeCard("tap カード04取った後");
		Use("アイテムスコップ");
		Tap("土掘った後");
		Assert.True(Saved("土掘った"));
		Do(Back);

		Tap("ベース箱B", "箱B蓋");
		Keys("箱Bマネージャ", 5, 4, 9);
		Do("wait 2", "anim 箱Bエフェクト OnEvent");
		Tap("箱Bボタン押");
		Do("wait 8");
		// Eight seconds after box B's button is pressed, the ベース虹 TweenAlpha must have reached
		// full opacity, 1.
		Assert.Equal(1f, host.Get<TweenAlpha>("ベース虹").value);
		Size("アイテムボトル02", "ドリンクはい");
		Tap("小さい背景花", "小さい時芽伸び", "虹かかり");
		TakeCard("tap 小さい時カード05");
		// Closed as soon as the key's flag is saved: the key is held.
		Do("anim RoomEffect CardToKeyAnimaFinished", "anim RoomEffect GloryAnimaFinished");
		while (!Saved("クリア鍵ゲット")) Do("wait 0.01");
		Reload();
		Assert.Contains("アイテムクリア鍵03", Items);
		Do(Back, Back, Back);

		Size("アイテムクッキー", "クッキーはい");
		Tap("ベース土出現", "土掘った後");
		// Opens the stage 3 clear door through its body, effect and open objects. The wait lets
		// the clear screen come up, and clearing writes ステージ4_解放 = 1.
		ClearDoor(3, "扉本体", "扉/クリアドアエフェクト", "クリアドア");
		Do("wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ4_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Paintings();
		Do(Back);
		Tap("ベース箱A", "箱A蓋");
		Keys("箱Aマネージャ", 1, 3, 2, 0);
		Do("wait 2");
		Tap("箱A開");
		Do(Close, Back);
		Size("アイテムボトル02", "ドリンクはい");
		// With Room03カード forced to 5, the reload is expected to give アイテムクリア鍵03 without the card
		// sequence being played.
		SaveDataUtility.SetInt("Room03カード", 5);
		Reload();
		Assert.True(Saved("絵画02入力完了"));
		Assert.True(Active("絵画2回入力後"));
		// The drink taken before the reload must leave play on 小さい時ベース after it.
		Assert.Equal("小さい時ベース", Room.GetBgObj.GetBgName);
		Assert.Contains("アイテムクリア鍵03", Items);
	}
}
