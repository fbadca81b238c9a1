/*
 * Drives the Home title scene through a Host: new games, the reset dialog, a tap made while a fade
 * runs, and two whole launches of the program that share one prefs file. World and PlayerPrefs are
 * static, so the assembly attribute keeps tests from running at the same time.
 */
using System;
using System.IO;
using System.Linq;
using EscapeSystem;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HomeTests
{
	private readonly Host host = new Host();

	public HomeTests() => host.StartClean();

	[Fact]
	public void TitleBootsAfterTheFadeWithThePackagePageClosed()
	{
		Assert.False(CameraFade.IsActive);
		Assert.Equal(0f, CameraFade.Alpha);
		Assert.True(host.Find("Title").activeSelf);
		Assert.False(host.Get<ActPackage>().IsShown);
		Assert.Contains("ads on screen: 上段バナー 下段バナー", host.Show());
		Assert.Contains("sent: device_type=", host.Show());
	}

	[Fact]
	public void FirstNewGameStoresTheLaunchKeyAndLoadsStage01()
	{
		host.Execute("call Home.GameStart");
		Assert.Equal("Yes", PlayerPrefs.GetString("初回起動した"));
		Assert.Equal("Stage01", World.LoadedScenes.First());
	}

	[Fact]
	public void LaterNewGameAsksAndYesWipesEveryStage()
	{
		PlayerPrefs.SetString("初回起動した", "Yes");
		// A flag saved in Stage02 gives the Yes answer something to wipe, and Stage02 is loaded
		// again afterwards to show that the flag is gone.
		host.Load("Stage02");
		SaveDataUtility.Load();
		SaveDataUtility.SetBool("カード01ゲット", true);
		SaveDataUtility.Flush();
		host.Start();

		host.Execute("call Home.GameStart");
		Assert.True(host.Find("ResetKakunin").activeSelf);
		Assert.Equal(new[] { "Home" }, World.LoadedScenes);

		host.Execute("call Home.OnYesBtn");
		Assert.Equal("Stage01", World.LoadedScenes.First());
		host.Load("Stage02");
		SaveDataUtility.Load();
		Assert.False(SaveDataUtility.GetBool("カード01ゲット"));
		Assert.Equal("Yes", PlayerPrefs.GetString("初回起動した"));
	}

	[Fact]
	public void NoHidesTheDialogAndTheButtonsAnswerAgain()
	{
		PlayerPrefs.SetString("初回起動した", "Yes");
		host.Execute("call Home.GameStart");
		host.Execute("call Home.OnNoBtn");
		Assert.False(host.Find("ResetKakunin").activeSelf);

		host.Execute("call Home.StageSelect");
		Assert.Equal(new[] { "Select" }, World.LoadedScenes);
	}

	[Fact]
	public void ASecondTapWhileTheFirstIsFadingDoesNothing()
	{
		host.Call("Home.StageSelect");
		// 0.3 s into the fade started by StageSelect, the fade is still running, so the GameStart
		// tap falls inside it.
		host.Wait(0.3f);
		Assert.True(CameraFade.IsActive);
		host.Call("Home.GameStart");
		host.Settle();
		Assert.Equal(new[] { "Select" }, World.LoadedScenes);
		// GameStart would have stored the launch key, so a missing key shows that it never ran.
		Assert.False(PlayerPrefs.HasKey("初回起動した"));
	}

	// One launch of the program on the given input.
	private static string Launch(string input)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		try { Program.Main(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void ALaunchResumesWhatTheLastLeftWhenItsInputEnded()
	{
		string file = Path.GetTempFileName();
		// Both launches use the same temporary prefs file, and the second launch's asserts rely on
		// what the first one left there; the finally block clears the setting and deletes the
		// file.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
		try
		{
			Launch("call Home.GameStart\ntap ベースソファ\ntap クッション\ntap 茶色鍵\n");
			// The first launch stored the launch key and took the brown key, so GameStart now asks
			// first, and Stage01 still holds the key.
			string second = Launch("call Home.GameStart\ncall Home.OnNoBtn\ncall Home.StageSelect\ncall UISceneLevel.OnScene Stage01\nshow\n");
			Assert.Contains("shown: ResetKakunin", second);
			Assert.Contains("items: アイテム茶色鍵", second);
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", null);
			File.Delete(file);
		}
	}
}
