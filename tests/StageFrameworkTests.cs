/*
 * Checks the shared stage framework on the test stage Stage00, driving it directly through Host
 * rather than through StageTest. It covers booting, the Room00 test object, touch blocking,
 * backgrounds, close-ups, items, saving on pause and the drink and cookie prompts. Each test
 * builds a new Host, starts clean, loads Stage00 and waits a second before it runs. Persistence is
 * checked by going to Home and back, so that the stage is rebuilt from saved data.
 */
using System.Linq;
using EscapeSystem;
using Example;
using UnityEngine;
using Xunit;

public class StageFrameworkTests
{
	private readonly Host host = new Host();
	/// <summary>
	/// The cast throws unless the running game manager is a Room00, which holds only while Stage00
	/// is loaded.
	/// </summary>
	private Room00 room => (Room00)BaseGameManager.Instance;

	public StageFrameworkTests()
	{
		host.StartClean();
		host.Execute("load Stage00");
		host.Wait(1f);
	}

	private SaveDataToObj TestObj => host.Get<SaveDataToObj>("テスト");

	/// <summary>
	/// Loading Home first makes the next Stage00 load a fresh one that reads its saved state back.
	/// </summary>
	private void Reload()
	{
		host.Execute("load Home");
		host.Execute("load Stage00");
	}

	[Fact]
	public void AStageBootsWithItsUISceneAndEveryManager()
	{
		Assert.Equal(new[] { "Stage00", "Stage00_UI" }, World.LoadedScenes);
		Assert.True(room.IsInit);
		// After the one-second boot wait, no camera fade may still be running.
		Assert.False(CameraFade.IsActive);
		Assert.NotNull(room.GetBgObj);
		Assert.NotNull(room.GetUpScreen);
		Assert.NotNull(room.GetItem);
		Assert.NotNull(room.GetDrink);
		Assert.NotNull(room.GetCookie);
		Assert.True(host.Find("Bottombar").activeSelf);
		Assert.False(host.Find("UpClose").activeSelf);
		Assert.Contains("下段バナー", host.Get<AdManager>().Shown);
	}

	[Fact]
	public void Room00TweensTheTestObjectThenSavesItHiddenAndSetsCard4()
	{
		// Room00 starts the test object hidden at its tween's end and sets card 4. It stays hidden
		// after a reload, and only the Test call shows it again at the tween's start.
		Assert.False(TestObj.IsRenderer);
		Assert.Equal(host.Get<TweenPosition>("テスト").to, TestObj.transform.localPosition);
		Assert.True(room.GetUIManager.GetCard[4]);
		Reload();
		Assert.False(TestObj.IsRenderer);

		host.Execute("call Room00.Test");
		Assert.True(TestObj.IsRenderer);
		Assert.Equal(host.Get<TweenPosition>("テスト").from, TestObj.transform.localPosition);
	}

	[Fact]
	public void ATouchRunsTheObjectsEventUnlessLockedCoveredOrOnTheUI()
	{
		// Each block is set up in turn and then lifted: the event lock, an open close-up, and a UI
		// button over the object. Only the last, unblocked tap shows the object.
		room.EventLock(true);
		host.Tap("テスト");
		Assert.False(TestObj.IsRenderer);
		room.EventLock(false);

		host.Execute("call UpScreenManager.Show アイテム鍵");
		host.Tap("テスト");
		Assert.False(TestObj.IsRenderer);
		host.Execute("call UIToolBar.OnUpClose");

		GameObject button = host.Find("TopHome");
		Vector3 place = button.transform.position;
		// Placing TopHome at the object's position with z one less puts the button in front, so
		// the tap lands on the UI.
		button.transform.position = TestObj.transform.position + new Vector3(0f, 0f, -1f);
		host.Tap("テスト");
		Assert.False(TestObj.IsRenderer);
		button.transform.position = place;

		host.Tap("テスト");
		Assert.True(TestObj.IsRenderer);
	}

	[Fact]
	public void ActiveStageShowsOneBackgroundAndIgnoresUnknownNames()
	{
		host.Execute("call BgObjManager.ActiveStage 背景 02");
		Assert.Equal("02", room.GetBgObj.GetBgName);
		Assert.True(host.Find("02").activeSelf);
		Assert.False(host.Find("01").activeSelf);

		// An unknown background name and an unknown group both leave 02 as the shown background.
		host.Execute("call BgObjManager.ActiveStage 背景 99");
		host.Execute("call BgObjManager.ActiveStage ベース ベース");
		Assert.Equal("02", room.GetBgObj.GetBgName);
		Assert.True(host.Find("02").activeSelf);
	}

	[Fact]
	public void ACloseUpBlocksTheBackgroundUntilClosed()
	{
		host.Execute("call UpScreenManager.Show アイテム鍵");
		Assert.True(host.Find("アイテム鍵").activeSelf);
		Assert.True(room.GetBgObj.IsColl);
		Assert.True(host.Find("UpClose").activeSelf);
		Assert.True(room.GetCameraCon.IsUpCamera);

		// Close-ups stack. Closing ドリンク選択 returns to アイテム鍵, the second close ends the close-up,
		// and AllClose shuts a whole stack at once.
		host.Execute("call UpScreenManager.Show ドリンク選択");
		host.Execute("call UIToolBar.OnUpClose");
		Assert.Equal("アイテム鍵", room.GetUpScreen.GetUpName);
		host.Execute("call UIToolBar.OnUpClose");
		Assert.False(room.GetUpScreen.IsUp);
		Assert.False(room.GetBgObj.IsColl);
		Assert.False(host.Find("UpClose").activeSelf);

		host.Execute("call UpScreenManager.Show アイテム鍵");
		host.Execute("call UpScreenManager.Show ドリンク選択");
		room.GetUpScreen.AllClose(false);
		Assert.False(room.GetUpScreen.IsUp);
		Assert.False(host.Find("アイテム鍵").activeSelf);
	}

	[Fact]
	public void ItemsAreHeldOnceSelectedUsedAndKeptAcrossLoads()
	{
		// Getting アイテム鍵 twice still leaves a single slot, and the slots keep their order of
		// getting.
		host.Execute("call Room00.ItemGet Item_Key アイテム鍵");
		host.Execute("call UIToolBar.OnUpClose");
		room.GetItem.ItemGet("Item_Key", "アイテム鍵");
		room.GetItem.ItemGet("Item_Hammer", "アイテムハンマー", true);
		Assert.Equal(new[] { "アイテム鍵", "アイテムハンマー" }, host.Find("ItemManager").GetComponentsInChildren<UI2DSprite>().Select(s => s.name));

		// Selecting another item drops the key's selection. Selecting the key twice opens its
		// close-up, while the hammer, given with true, opens none.
		host.Execute("call ItemManager.OnItem アイテム鍵");
		Assert.True(Session.GetBoolean("アイテム鍵"));
		host.Execute("call ItemManager.OnItem アイテムハンマー");
		Assert.False(Session.GetBoolean("アイテム鍵"));
		host.Execute("call ItemManager.OnItem アイテムハンマー");
		Assert.False(room.GetUpScreen.IsUp);
		host.Execute("call ItemManager.OnItem アイテム鍵");
		host.Execute("call ItemManager.OnItem アイテム鍵");
		Assert.Equal("アイテム鍵", room.GetUpScreen.GetUpName);

		// After the reload the used hammer is gone. The key keeps the gray tint from
		// ItemuseCheck(false) and its changed sprite, but its selection isn't kept.
		room.GetItem.ItemUsed("アイテムハンマー");
		room.GetItem.ItemuseCheck("アイテム鍵", false);
		room.GetItem.ItemTexChange("Item_Key02", "アイテム鍵");
		Reload();

		UI2DSprite key = host.Find("ItemManager").GetComponentsInChildren<UI2DSprite>().Single();
		Assert.Equal("アイテム鍵", key.name);
		Assert.Equal(Color.gray, key.color);
		Assert.Equal("Item_Key02", key.sprite2D.name);
		Assert.False(Session.GetBoolean("アイテム鍵"));
	}

	[Fact]
	public void ASavedObjectComesBackAndAPauseWritesOnce()
	{
		SaveDataToObj clock = host.Get<SaveDataToObj>("時計");
		clock.IsRenderer = false;
		clock.SpriteColor = Color.gray;
		clock.transform.localPosition = new Vector3(3f, 4f, 0f);
		clock.Save();
		// The first pause writes the save string, card 4 included. A second pause without a resume
		// in between writes nothing, even though a card changed.
		World.Pause(true);
		string written = PlayerPrefs.GetString("SaveDataUtility");
		Assert.Contains("card04", written);

		room.GetUIManager.GetCard[0] = true;
		World.Pause(true);
		Assert.Equal(written, PlayerPrefs.GetString("SaveDataUtility"));
		World.Pause(false);
		// The Skip(1) leaves just "FullScreen": the resume requests exactly one interstitial.
		Assert.Equal(new[] { "StageSelect", "FullScreen" }.Skip(1), host.Get<AdInterstitial>().Requests);
		World.Pause(true);
		// After the resume, the next pause writes again and picks up card 0.
		Assert.NotEqual(written, PlayerPrefs.GetString("SaveDataUtility"));

		Reload();
		clock = host.Get<SaveDataToObj>("時計");
		Assert.False(clock.IsRenderer);
		// IsColl2D comes back true although only rendering, color and position were changed.
		Assert.True(clock.IsColl2D);
		Assert.Equal(Color.gray, clock.SpriteColor);
		Assert.Equal(new Vector3(3f, 4f, 0f), clock.transform.localPosition);
	}

	[Fact]
	public void DrinkAndCookieAskYesOrNo()
	{
		host.Execute("call UpScreenManager.Show ドリンク選択");
		// Answering no to the drink closes the prompt at once.
		host.Tap("ドリンクいいえ");
		Assert.False(room.GetUpScreen.IsUp);

		host.Execute("call UpScreenManager.Show クッキー選択");
		host.Tap("クッキーはい");
		// Answering yes to the cookie starts a camera fade within 0.2 seconds. The close-up, the
		// background collider and the bottom bar are only restored after the fade settles.
		host.Wait(0.2f);
		Assert.True(CameraFade.IsActive);
		host.Settle();
		Assert.False(room.GetUpScreen.IsUp);
		Assert.False(room.GetBgObj.IsColl);
		Assert.True(host.Find("Bottombar").activeSelf);
	}
}
