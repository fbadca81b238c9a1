/*
 * Tests the stage UI on Stage00 through Host: the menu and its buttons, mail and hint links,
 * per-stage cards, the card panel's finish button and the stage clear. It also covers the text
 * window, hint pages and downloaded hints, the bottom bar's back button and joystick, and the
 * escape door. Each test starts clean with Stage00 loaded and one second waited. Handlers are
 * mostly invoked by name through Execute "call", and the tests then read back which objects are
 * active.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using EscapeSystem;
using Example;
using UI;
using UnityEngine;
using Xunit;

public class StageUITests
{
	private readonly Host host = new Host();
	private BaseGameManager room => BaseGameManager.Instance;

	public StageUITests()
	{
		host.StartClean();
		host.Execute("load Stage00");
		host.Wait(1f);
	}

	[Fact]
	public void TheMenuLocksTheStageAndBackRestoresIt()
	{
		// Opening the menu hides both toolbars, blocks the background and shows the rectangle ad,
		// and UIMenu.OnBack undoes all of it.
		host.Execute("call UIToolBar.OnHome");
		Assert.True(host.Find("MenuBody").activeSelf);
		Assert.False(host.Find("Topbar").activeSelf);
		Assert.False(host.Find("Bottombar").activeSelf);
		Assert.True(room.GetBgObj.IsColl);
		Assert.Contains("レクタングル", host.Get<AdManager>().Shown);

		host.Execute("call UIMenu.OnBack");
		Assert.False(host.Find("MenuBody").activeSelf);
		Assert.True(host.Find("Topbar").activeSelf);
		Assert.True(host.Find("Bottombar").activeSelf);
		Assert.False(room.GetBgObj.IsColl);

		// During a fade the menu stays shut and the toolbar stays.
		CameraFade.Start(CameraFade.Mode.Out, 0.5f);
		host.Execute("call UIToolBar.OnHome");
		Assert.False(host.Find("MenuBody").activeSelf);
		Assert.True(host.Find("Topbar").activeSelf);
	}

	[Theory]
	[InlineData("UIToolBar.OnHome", "UIMenu.OnHome", "Home")]
	[InlineData("UIToolBar.OnHome", "UIMenu.OnSelect", "Select")]
	[InlineData("UIStageClear.EventStart", "UIStageClear.OnRetry", "Stage00")]
	[InlineData("UIStageClear.EventStart", "UIStageClear.OnNext", "Stage01")]
	public void MenuAndClearButtonsLoadTheirScene(string open, string button, string scene)
	{
		// Opens the screen that owns the button before pressing it, then expects the named scene
		// to be the first one loaded.
		host.Execute("call " + open);
		host.Execute("call " + button);
		Assert.Equal(scene, World.LoadedScenes.First());
	}

	[Fact]
	public void MailOpensAMailUrlAndHintOpensTheStagesHintPage()
	{
		host.Execute("call UIToolBar.OnHome");
		host.Execute("call UIMenu.OnMail");
		// Mail must open exactly one mailto URL carrying the platform, app version and app name,
		// and it sets the interstitial exclusion.
		Assert.StartsWith("mailto:bugreport@app.example?subject=android%201.0.1%20AliceRoom", Application.OpenedURLs.Single());
		Assert.True(AdInterstitial.IsExclusion);

		host.Execute("call UIMenu.OnHint");
		var page = host.Get<NGUIWebview>("HintWebview");
		Assert.True(page.IsShown);
		// The hint page's query asks for the android page of stage 0 with ads and answers on.
		Assert.EndsWith("hint?os=android&stage=0&adenable=adon&answer=on", page.URL);
		Assert.True(host.Find("HintClose").activeSelf);
		host.Execute("call UIMenu.OnHintClose");
		Assert.False(page.IsShown);
		Assert.False(host.Find("HintClose").activeSelf);
	}

	[Fact]
	public void ACardIsSavedForItsStageOnly()
	{
		// A card set in Stage00 is white after reloading Stage00 and gray in Stage01, so cards are
		// kept per stage.
		room.GetUIManager.GetCard[1] = true;
		host.Execute("load Stage00");
		Assert.Equal(Color.white, host.Get<UI2DSprite>("Card01").color);
		Assert.Equal(Color.gray, host.Get<UI2DSprite>("Card02").color);

		host.Execute("load Stage01");
		Assert.Equal(Color.gray, host.Get<UI2DSprite>("Card01").color);
	}

	[Fact]
	public void TheCardPanelsFinishButtonRunsTheFinishHandlerAndUnlocks()
	{
		// The event lock, color panel and Gomadare panel are set up by hand so that the finish
		// handler's work of closing both panels and unlocking the stage can be seen.
		room.EventLock(true);
		room.GetUIManager.GetOption.ColPanelActive(true);
		room.GetUIManager.GetOption.IsGomadareActive(true);
		Assert.True(host.Find("GomadareFinish").activeSelf);

		host.Execute("call UIAliceOption.OnGomadareFinish");
		Assert.False(host.Find("GomadarePanel").activeSelf);
		Assert.False(host.Find("ColPanel").activeSelf);
		Assert.False(room.GetBgObj.IsColl);
		Assert.True(host.Find("Bottombar").activeSelf);
	}

	[Fact]
	public void StageClearUnlocksTheNextStageAndReportsIt()
	{
		host.Execute("call UIStageClear.EventStart");
		// Clearing stage 0 unlocks stage 1, marks stage 0 cleared, and sends clearstage with 0 as
		// the last transmitted value.
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ1_解放"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ0_クリア"));
		var sent = ActTransmission.DataTransmission.Sent.Last();
		Assert.Equal(("clearstage", (object)0), (sent.Key, sent.Value));
		Assert.True(host.Find("ClearScreen").activeInHierarchy);
	}

	[Fact]
	public void TheTestRoomsDialogueIsShownLineByLineFromItsTextData()
	{
		// An unknown key such as なし opens no text window.
		host.Execute("call Room00.TextWindowShow Stage00 なし");
		Assert.False(host.Find("TextBody").activeSelf);

		host.Execute("call Room00.TextWindowShow Stage00 はじめ");
		Assert.Contains("text: アリス: ようこそ。", host.Show());
		Assert.Equal("アリス", host.Get<UI2DSprite>("CharaImage").sprite2D.name);
		Assert.Equal("笑顔", host.Get<UI2DSprite>("CharaFace").sprite2D.name);
		Assert.False(host.Find("Bottombar").activeSelf);
		host.Execute("call UITextWindow.OnSend");
		Assert.Contains("text: 扉はしまっている。", host.Show());
		Assert.False(host.Find("CharaImage").activeSelf);

		// Lines are typed out. The first send after a line shows only its start, the next send
		// completes it, and the send after the last line closes the window and brings back the
		// bottom bar.
		host.Execute("call UITextWindow.OnSend");
		Assert.Contains("text: アリス: 鍵を", host.Show());
		Assert.DoesNotContain("鍵をさがそう。", host.Show());
		host.Execute("call UITextWindow.OnSend");
		Assert.Contains("text: アリス: 鍵をさがそう。", host.Show());
		host.Execute("call UITextWindow.OnSend");
		Assert.False(host.Find("TextBody").activeSelf);
		Assert.True(host.Find("Bottombar").activeSelf);
	}

	[Fact]
	public void TheHintScreenPagesThroughItsSetsAndCloses()
	{
		host.Execute("call UIToolBar.OnHome");
		host.Execute("call UIMenu.OnHint");
		Assert.True(host.Find("HintBody").activeSelf);
		Assert.False(host.Find("Menuhome").activeSelf);

		host.Execute("call UIHint.OnIcon 2");
		var center = host.Get<UICenterOnChild>("HintScroll");
		Assert.Equal("HintPage20", center.centeredObject.name);
		Assert.False(host.Find("HintLeft").activeSelf);
		host.Execute("call UIHint.OnArrowRight");
		host.Execute("call UIHint.OnArrowRight");
		Assert.Equal("HintPage22", center.centeredObject.name);
		Assert.False(host.Find("HintRight").activeSelf);
		host.Execute("call UIHint.OnArrowLeft");
		Assert.Equal("HintPage21", center.centeredObject.name);
		Assert.True(host.Find("HintLeft").activeSelf);

		host.Execute("call UIHint.OnClose");
		Assert.False(host.Find("HintScroll").activeSelf);
		Assert.True(host.Find("HintIcons").activeSelf);
		host.Execute("call UIHint.OnClose");
		Assert.False(host.Find("HintBody").activeSelf);
		Assert.True(host.Find("Menuhome").activeSelf);
	}

	[Fact]
	public void TheHintViewShowsTheStagesDownloadedHints()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		// The file holds a backslash-n inside the hint value, which the view turns into a real
		// newline. A key that isn't in the file gives an empty string.
		File.WriteAllText(Path.Combine(dir, "stage00.txt"), "hint=ヒント\\n二行目\nanswer=こたえ\n");
		var view = host.Get<UIHintView>("HintView");
		view.Init("file://" + dir + "/");
		host.Wait(0.5f);
		view.TextUpdate("hint");
		Assert.Equal("ヒント\n二行目", view.Text);
		view.TextUpdate("none");
		Assert.Equal("", view.Text);
	}

	[Fact]
	public void TheBottomBarsBackButtonRunsTheRoomsHandlerAndTheJoystickReportsItsAxis()
	{
		bool back = false;
		// With the back button's event set and the button hidden, calling OnBgUpClose still runs
		// the handler.
		room.GetUIManager.ToolBar.Bottombar.BgUpClose.SetEvent(() => back = true);
		room.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		host.Execute("call UIToolBar.OnBgUpClose");
		Assert.True(back);

		UIJoyStick stick = room.GetUIManager.ToolBar.Bottombar.JoyStick;
		Vector2 axis = Vector2.zero;
		stick.JoyStickEvent = a => axis = a;
		stick.IsActive = true;
		stick.JoyStickDown();
		// A move of 1000 units to the left must give an axis of exactly (-1, 0), so the axis is
		// capped at length 1. Releasing the stick resets it to zero.
		Input.SetTouch(stick.transform.position + new Vector3(-1000f, 0f, 0f), TouchPhase.Moved);
		World.Step();
		Assert.Equal(-1f, axis.x, 3);
		Assert.Equal(0f, axis.y, 3);
		Assert.Equal(axis, stick.Axis);
		stick.JoyStickUp();
		Assert.Equal(Vector2.zero, stick.Axis);
	}

	[Fact]
	public void TheEscapeDoorOpensThroughTheClearFadeToTheClearScreen()
	{
		PlayerPrefs.SetString("clearanima", "on");
		host.Execute("load Stage00");
		host.Wait(1f);
		// EscapeDoorOpen is not public and is reached through reflection, with clearanima set on
		// before the stage loads.
		typeof(BaseGameManager).GetMethod("EscapeDoorOpen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(room, new object[] { true });
		host.Wait(0.1f);
		Assert.Equal("ドア開く", host.Get<Animator>("脱出ドア").State);
		Assert.True(room.GetBgObj.IsColl);

		// After the door's animation event, a fade runs for more than a second before the clear
		// screen appears. It then switches the background to ステージクリア and saves the stage 0 clear.
		host.Anim("脱出ドア", "OnEvent");
		host.Wait(1f);
		Assert.True(CameraFade.IsActive);
		Assert.False(host.Find("ClearScreen").activeInHierarchy);
		host.Wait(2.5f);
		Assert.True(host.Find("ClearScreen").activeInHierarchy);
		Assert.Equal("ステージクリア", room.GetBgObj.GetBgName);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ0_クリア"));
	}
}
