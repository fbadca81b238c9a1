/*
 * Plays Stage05 from the gate through the chess, boxes, paint, curtain, padlock and heart puzzles
 * to the throne door, the Result scene and the stage 5 clear flag. A second test drags the halves
 * of the combined dirt card, and a third checks what a reload restores. OpenGate is the short
 * route to the gate that the two later tests share.
 */
using EscapeSystem;
using UnityEngine;
using Xunit;

public class Stage05Tests : StageTest
{
	public Stage05Tests() : base("Stage05") { }

	[Fact]
	public void PlaysToTheThroneDoorTheEndingAndTheResultByTouch()
	{
		// Locked: the throne behind the gate, card 1 before the king.
		Tap("ベース玉座");
		// Before the gate opens, tapping the throne leaves the background at ベース.
		Assert.Equal("ベース", Room.GetBgObj.GetBgName);
		Tap("ベース左側01", "左側01フラミンゴ");
		Press("フラミンゴ01マネージャ/3");
		Press("フラミンゴ01マネージャ/0");
		Press("フラミンゴ01マネージャ/2");
		// With dial 3 pressed once, the flamingo animator must not yet be in "move".
		Assert.NotEqual("move", host.Get<Animator>("フラミンゴアニメ").State);
		// Dial 3 is pressed ten times in all. OpenGate never touches it and still opens the gate,
		// so ten presses bring it back to the state it started in.
		Press("フラミンゴ01マネージャ/3", 9);
		Do("wait 1", "anim フラミンゴアニメ OnEvent", "wait 3", Back, Back);
		Assert.True(Saved("ゲート開き"));

		Tap("ベース左側02", "左側02チェス", "チェス/カード01", "ピンクキング");
		// Tapping card 1 before the pink king has moved gives no card.
		Assert.Equal(0, Cards);
		Do("wait 5");
		TakeCard("tap チェス/カード01");
		Do(Back);
		Tap("カード869後");
		Do(Close);
		Tap("左側02黒箱");
		Press("黒箱マネージャ/0", 8);
		Press("黒箱マネージャ/1", 6);
		Press("黒箱マネージャ/2", 8);
		Tap("黒箱マネージャ/3");
		Do("wait 1");
		// 8,6,8 is wrong, and one more press on dial 2 gives 8,6,9, which opens the black box.
		Assert.False(Saved("黒箱入力完了"));
		Press("黒箱マネージャ/2");
		Tap("黒箱マネージャ/3");
		Do("wait 2", "anim 黒箱エフェクト OnEvent");
		Tap("アイテムスペード");
		Do(Close, Back, Back);

		Tap("ベース右側01", "カード869右01");
		Do(Close);
		Use("アイテムスペード");
		Tap("トランプ兵");
		Do("wait 3", "anim 赤箱エフェクト OnEvent", Back);
		Tap("ベース右側02", "右側02赤箱", "赤箱蓋", "筆取得後");
		// The brush can't be taken until card 2 is taken; tapping it a second time afterwards
		// gives アイテム筆01.
		Assert.DoesNotContain("アイテム筆01", Items);
		TakeCard("tap カード02取得後");
		Tap("筆取得後");
		Do(Close, Back);
		Tap("右側02バケツ");
		Use("アイテム筆01");
		Tap("バケツ中");
		Do(Close, Back, Back);
		Tap("ベース左側01", "左側01バラ");
		Use("アイテム筆02");
		Tap("バラ塗った後", "赤色ペンキ");
		Assert.Equal("ペンキ", Room.GetBgObj.GetBgName);
		Do(Back);

		Tap("ベース右側02", "右側02トランプ");
		foreach (int k in new[] { 1, 4, 6 }) Tap("トランプマネージャ/" + k);
		Do("wait 2");
		// Taps 1, 4 and 6 leave the curtain shut. A second tap on 6 takes it back out, and 5
		// completes the 1,4,5 that the reload test taps directly.
		Assert.False(Saved("カーテン開き"));
		Tap("トランプマネージャ/6", "トランプマネージャ/5");
		Do("wait 2", "anim カーテンエフェクト OnEvent");
		Tap("カーテン右側02");
		TakeCard("tap カード03取得後");
		Tap("カーテン箱");
		Press("カーテン箱マネージャ/0", 1);
		Press("カーテン箱マネージャ/1", 9);
		Press("カーテン箱マネージャ/2", 10);
		Press("カーテン箱マネージャ/3", 7);
		// The curtain box at 1,9,10,7 is unsaved, and one more press on dial 3 makes the fourth
		// digit 8.
		Assert.False(Saved("カーテン箱入力完了"));
		Press("カーテン箱マネージャ/3");
		Do("wait 1", "anim カーテン箱エフェクト OnEvent");
		Tap("カーテン箱タップ");
		TakeCard("tap カード4枚目取った後");
		Do(Back);
		Tap("カーテン裾", "クッキー取得後");
		Do(Close, Back, Back);

		Size("アイテムクッキー", "クッキーはい");
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Tap("大きい時ベース玉座", "大きい時玉座移動02");
		// Once play is in the 大きい scenes, the throne's animator must be in "move" after it is
		// tapped.
		Assert.Equal("move", host.Get<Animator>("大きい時玉座アニメ").State);
		Do(Back);
		Tap("大きい時ベースボトル", "大きい時ボトルアイテム");
		Do(Close, Back);
		Size("アイテムボトル02", "ドリンクはい");
		Tap("ベース玉座", "玉座下鍵外れ", "玉座下南京錠");
		Press("南京錠マネージャ/0", 7);
		Press("南京錠マネージャ/1");
		Press("南京錠マネージャ/2", 9);
		Press("南京錠マネージャ/3", 3);
		Tap("南京錠マネージャ/4");
		Do("wait 1");
		// The padlock at 7,1,9,3 fails, and one more press on dial 3 gives 7,1,9,4.
		Assert.False(Saved("南京錠入力完了"));
		Press("南京錠マネージャ/3");
		Tap("南京錠マネージャ/4");
		Do("wait 2", Back, Back);
		Size("アイテムクッキー", "クッキーはい");
		Tap("大きい時ベース玉座", "大きい時玉座移動02", "大きい時ハートアイテム");
		Do(Close, Back);
		Size("アイテムボトル02", "ドリンクはい");

		Tap("ベース右側02", "王冠右側02");
		Use("アイテムハート01");
		Tap("王冠本体");
		Do("wait 1.5", Close, Back);
		// The first heart is refused by the crown: it stays held and 分厚いハート使用時 stays inactive.
		// Only アイテムハート02, made with the mallet, is accepted.
		Assert.Contains("アイテムハート01", Items);
		Assert.False(Active("分厚いハート使用時"));
		Tap("ベース玉座", "玉座黒箱");
		Use("アイテムハート01");
		Tap("木槌ハートセット", "木槌");
		Do("wait 1", Close, Back, Back);
		Tap("ベース右側02", "王冠右側02");
		Use("アイテムハート02");
		Tap("王冠本体");
		Do("wait 1.5");
		TakeCard("tap カード05");
		KeyEvent();
		Do(Back, Back);

		Tap("ベース玉座");
		ClearDoor(5, "玉座奥ドア", "玉座/クリアドアエフェクト", "玉座奥ドア開け");
		Do("wait 6");
		// The throne door's ending must leave Result as the only loaded scene, set ステージ5_クリア, and
		// report clearstage=5.
		Assert.Equal(new[] { "Result" }, World.LoadedScenes);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ5_クリア"));
		Assert.Contains(" clearstage=5", host.Show());
	}

	[Fact]
	public void TheDirtCardsCombineAndTheirHalvesDragWithinTheTarget()
	{
		OpenGate();
		Tap("ベース右側01", "カード869右01");
		Do(Close, Back);
		Assert.Equal(new[] { "アイテムカード01" }, Items);
		Tap("ベース左側02", "カード869後");
		Do(Close);
		Assert.Equal(new[] { "アイテムカード03" }, Items);

		Look("アイテムカード03");
		// Card 01 is dragged 100 units up and right of where it was touched, but it must end 2
		// units right of and above ターゲット, so the drag is limited to the target.
		Transform card = host.Find("アイテムカード03/カード01").transform, target = host.Find("ターゲット").transform;
		Input.SetTouch(card.position, TouchPhase.Began);
		World.Step();
		host.Call("Room05_02.OnUpCard01");
		Input.SetTouch(card.position + new Vector3(100f, 100f, 0f), TouchPhase.Moved);
		World.Step();
		host.Call("Room05_02.DrugUpCard01");
		Assert.Equal(target.position.x + 2f, card.position.x, 3);
		Assert.Equal(target.position.y + 2f, card.position.y, 3);
		// カード02's collider is off while card 01 is held and comes back on its release.
		Assert.False(host.Get<SaveDataToObj>("アイテムカード03/カード02").IsColl2D);
		host.Call("Room05_02.ReleaseUpCard01");
		Assert.True(host.Get<SaveDataToObj>("アイテムカード03/カード02").IsColl2D);
	}

	// The flamingo's code opens the gate to the far sides of the room.
	private void OpenGate()
	{
		Tap("ベース左側01", "左側01フラミンゴ");
		Press("フラミンゴ01マネージャ/0");
		Press("フラミンゴ01マネージャ/2");
		Do("wait 1", "anim フラミンゴアニメ OnEvent", "wait 3", Back, Back);
	}

	[Fact]
	public void ReloadingKeepsTheStateAndGivesAMissingKey()
	{
		OpenGate();
		Tap("ベース左側02", "左側02チェス", "ピンクキング");
		Do("wait 5");
		TakeCard("tap チェス/カード01");
		Do(Back, Back);
		Tap("ベース右側02", "右側02トランプ", "トランプマネージャ/1", "トランプマネージャ/4", "トランプマネージャ/5");
		Do("wait 2");
		Tap("カーテン右側02", "カーテン裾", "クッキー取得後");
		Do(Close, Back, Back);
		Size("アイテムクッキー", "クッキーはい");
		// With Room05カード forced to 5, the reload must give アイテムクリア鍵05 and keep the curtain, the
		// trump answer and the large background.
		SaveDataUtility.SetInt("Room05カード", 5);
		Reload();
		Do("wait 1");
		// Card 1 was taken before the reload, so its collider must stay off afterwards.
		Assert.False(host.Get<SaveDataToObj>("チェス/カード01").IsColl2D);
		Assert.True(Saved("カーテン開き"));
		Assert.True(Active("トランプ正解後"));
		Assert.Equal("大きい時ベース", Room.GetBgObj.GetBgName);
		Assert.Contains("アイテムクリア鍵05", Items);
	}
}
