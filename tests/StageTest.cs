using System.Linq;
using EscapeSystem;
using Example;
using UnityEngine;

public static class Launch
{
	/// <summary>A launch on an empty store.</summary>
	public static void StartClean(this Host host)
	{
		PlayerPrefs.DeleteAll();
		host.Start();
	}
}

/// <summary>Plays a stage through the host as the player would.</summary>
public abstract class StageTest
{
	protected readonly Host host = new Host();
	private readonly string stage;

	protected StageTest(string stage)
	{
		this.stage = stage;
		host.StartClean();
		Do("load " + stage);
	}

	protected const string Close = "UIToolBar.OnUpClose", Back = "UIToolBar.OnBgUpClose";

	protected BaseGameManager Room => BaseGameManager.Instance;

	protected void Do(params string[] lines)
	{
		foreach (string line in lines) host.Execute(line.Split(' ')[0].Contains('.') ? "call " + line : line);
	}

	/// <summary>Touches each object in turn, as the player taps them.</summary>
	protected void Tap(params string[] objects)
	{
		foreach (string obj in objects) Do("tap " + obj);
	}

	protected void Reload()
	{
		Do("load Home", "load " + stage);
	}

	protected bool Saved(string key) => SaveDataUtility.GetBool(key);

	protected string[] Items => Room.GetItem.GetComponentsInChildren<UI2DSprite>(true).Select(s => s.name).ToArray();

	protected bool Usable(string item) => Room.GetItem.GetComponentsInChildren<UI2DSprite>(true).Single(s => s.name == item).color == Color.white;

	protected void Use(string item)
	{
		if (!Session.GetBoolean(item)) Do("ItemManager.OnItem " + item);
	}

	/// <summary>The item's close-up: the item selected, then touched again.</summary>
	protected void Look(string item)
	{
		Use(item);
		Do("ItemManager.OnItem " + item);
	}

	protected bool Active(string path) => host.Find(path).activeSelf;

	protected bool Shown(string path) => host.Get<SaveDataToObj>(path).IsRenderer;

	protected int Cards => Enumerable.Range(0, 5).Count(i => Room.GetUIManager.GetCard[i]);

	/// <summary>Takes a card: the card effect, then the card panel's finish button.</summary>
	protected void TakeCard(string handler)
	{
		Do(handler, "wait 3");
		Xunit.Assert.True(Active("GomadarePanel"));
		Do("UIAliceOption.OnGomadareFinish");
	}

	/// <summary>The fifth card's key event: its clips end, the key is given.</summary>
	protected void KeyEvent()
	{
		Xunit.Assert.Equal(5, Cards);
		Do("anim RoomEffect CardToKeyAnimaFinished", "anim RoomEffect GloryAnimaFinished", "wait 5");
	}

	/// <summary>The clear key on the exit door: a tap without it opens nothing; with it the
	/// door's effect plays and ends, and the door, then the open door, are tapped.</summary>
	protected void ClearDoor(int stage, string door, string effect, string open, string flag = "クリアドア開けた")
	{
		Tap(door);
		Xunit.Assert.False(Saved(flag));
		Use("アイテムクリア鍵0" + stage);
		Tap(door);
		Do("anim " + effect + " OnEvent");
		Tap(door, open);
	}

	/// <summary>The drink or the cookie: its close-up, a touch on it, then the choice.</summary>
	protected void Size(string item, string choice)
	{
		Look(item);
		Tap(item == "アイテムクッキー" ? "クッキー" : "ボトル", choice);
	}

	/// <summary>Presses the keys of a keypad in order.</summary>
	protected void Keys(string keypad, params int[] keys)
	{
		foreach (int k in keys) Press(keypad + "/" + k);
	}

	/// <summary>Taps a key, then waits for it to come back up.</summary>
	protected void Press(string key, int times = 1)
	{
		for (int i = 0; i < times; i++) Do("tap " + key, "wait 0.3");
	}
}
