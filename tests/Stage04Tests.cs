/*
 * Plays Stage04 through its clock, plate, fishing, trumpet, hat, ink and drawer puzzles to the
 * clear door, then checks what a reload restores. All steps use StageTest helpers. Repeated
 * inputs, such as a second Clock call, add to what the dials already show, so a wrong attempt
 * followed by a correction must add up to the answer.
 */
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage04Tests : StageTest
{
	public Stage04Tests() : base("Stage04") { }

	/// <summary>
	/// Presses the hour, minute and second dials the given number of times, confirms with button 3,
	/// and waits two seconds for the check.
	/// </summary>
	private void Clock(int hour, int minute, int second)
	{
		Press("時計マネージャ/0", hour);
		Press("時計マネージャ/1", minute);
		Press("時計マネージャ/2", second);
		Tap("時計マネージャ/3");
		Do("wait 2");
	}

	/// <summary>
	/// Takes the knife from the table and cuts the vine on the shelf with it. Both tests need this
	/// before the shelf's contents can be reached.
	/// </summary>
	private void Vine()
	{
		Tap("ベーステーブル", "ナイフ取った後");
		Do(Close, Back);
		Tap("ベース棚");
		Use("アイテムナイフ");
		Tap("ツタ取った後");
	}

	[Fact]
	public void PlaysToTheClearDoorAndTheStageClearByTouch()
	{
		// Locked: the hook behind the vine.
		Tap("ベース棚", "ホック取った後");
		Assert.Empty(Items);
		Do(Back);
		Vine();
		TakeCard("tap カード01取った後");
		Tap("ホック取った後");
		Do(Close);
		Tap("ステッキ取った後");
		Do(Close, Back);
		// Once the card, the hook and the stick are taken, the stick-hook item must be the only
		// thing held.
		Assert.Equal(new[] { "アイテムステッキホック" }, Items);

		Tap("ベースプレート");
		Press("プレートマネージャ/0", 2);
		Press("プレートマネージャ/3", 2);
		Press("プレートマネージャ/5", 3);
		Tap("カード02");
		// Tapping カード02 before the plate is solved adds no card: the count stays at 1, from card
		// 1.
		Assert.Equal(1, Cards);
		Press("プレートマネージャ/0");
		Do("wait 2", "anim プレートエフェクト OnEvent");
		TakeCard("tap カード02");
		Do(Back);

		Tap("ベース時計ベンチ", "時計");
		// Clock(6,1,1) is wrong, and Clock(0,0,1) adds one more second press to make 6:01:02. The
		// reload test enters that time in a single call.
		Clock(6, 1, 1);
		Assert.False(Saved("時計入力完了"));
		Clock(0, 0, 1);
		Do("anim 時計横エフェクト OnEvent");
		Tap("時計正解後タップ", "時計横扉", "バール取った後");
		Do(Close);
		TakeCard("tap カード03取った後");
		Do(Back, Back, Back);

		Tap("ツタ取った後02ベース");
		Do(Close);
		Look("アイテムステッキホック");
		Use("アイテムワイヤー");
		Tap("ステッキホック");
		Do(Close);
		// Using the wire on the stick hook must leave exactly the crowbar and the fishing rod.
		Assert.Equal(new[] { "アイテムバール", "アイテム釣竿" }, Items);
		Tap("ベース池");
		Use("アイテム釣竿");
		Tap("池水", "池水", "釣り竿02");
		// Reeling in straight after casting gives no watch; the second cast followed by a
		// 1.2-second wait does.
		Assert.False(Saved("懐中時計ゲット"));
		Tap("池水");
		Do("wait 1.2");
		Tap("釣り竿02");
		Do("wait 1", Close, Back);
		Assert.True(Saved("懐中時計ゲット"));

		Tap("ベーストランペット", "トランペット本体");
		// The trumpet's code is these ten keys entered in this order.
		Keys("トランペットマネージャ", 2, 2, 0, 1, 1, 2, 2, 0, 1, 2);
		Do("wait 1");
		Tap("ボトル取った後");
		Do(Close, Back);

		Tap("ベース時計ベンチ", "ベンチ帽子", "帽子本体");
		// 帽子裏 stays inactive until both nails are pulled with the crowbar.
		Assert.False(Active("帽子裏"));
		Use("アイテムバール");
		Tap("帽子釘左", "帽子釘右", "帽子本体", "帽子裏");
		Assert.Equal("帽子アップ", Room.GetBgObj.GetBgName);
		Do(Back, Back, Back);

		Size("アイテムボトル02", "ドリンクはい");
		Tap("小さい背景インク", "ペン取得後");
		Do(Close);
		Use("アイテムペン01");
		Tap("インク壺");
		Do(Close);
		Tap("インク扉");
		TakeCard("tap カード04取得後");
		Do(Back);
		Tap("小さい背景棚", "小さい時メモ取った後");
		Do(Close);
		Look("アイテムメモ01");
		Use("アイテムペン02");
		Tap("メモ01");
		Do(Close, Back);
		Assert.Contains("アイテムメモ02", Items);

		Tap("小さい背景ベンチ", "ベンチ引き出し", "カード05取得後");
		Press("引き出しマネージャ/0", 2);
		Press("引き出しマネージャ/1", 7);
		Press("引き出しマネージャ/2", 3);
		Tap("引き出しマネージャ/3");
		Do("wait 1");
		// The drawer's dials at 2,7,3 are wrong, and one more press on dial 2 turns it to 4 and
		// completes the code.
		Assert.False(Saved("引き出し入力完了"));
		Press("引き出しマネージャ/2");
		Tap("引き出しマネージャ/3");
		Do("wait 1", "anim 引き出しエフェクト OnEvent");
		Tap("クッキー取得後");
		Do(Close);
		TakeCard("tap カード05取得後");
		// The key event runs once the fifth card is taken.
		KeyEvent();
		Do(Back, Back);

		Tap("小さい背景ドア");
		ClearDoor(4, "小さい時ドア扉", "小さい時ドア/クリアドアエフェクト", "小さい時ドア開け");
		Do("wait 3");
		Assert.True(Active("ClearScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ5_解放"));
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		Tap("ベース時計ベンチ", "時計");
		Clock(6, 1, 2);
		Do(Back, Back, Back);
		Vine();
		Do(Back);
		// With Room04カード forced to 5, the reload must leave アイテムクリア鍵04 as the only item held.
		SaveDataUtility.SetInt("Room04カード", 5);
		Reload();
		Assert.True(Saved("時計入力完了"));
		Assert.True(Active("時計正解後タップ"));
		Assert.True(Shown("ツタ取った後"));
		Assert.Equal(new[] { "アイテムクリア鍵04" }, Items);
	}
}
