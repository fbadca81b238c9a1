/*
 * Exercises the ad, banner, asset bundle, texture, popup and helper code against a Host, with a
 * Loopback HTTP server answering in place of the ad server. Tests that fetch point AD_BASE_URL at
 * the loopback, step frames with WaitFor until the reply has come, and clear the setting again in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Example;
using GameExtention;
using UI;
using UnityEngine;
using Xunit;

/// <summary>A loopback server for one test: it answers each request with the next reply.</summary>
public sealed class Loopback : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	public readonly List<string> Requests = new List<string>();
	public string Url { get; }

	public Loopback(params (int status, string body)[] replies)
	{
		// The port is picked at random from 20000 to 59999, because Next excludes its upper bound.
		int port = new System.Random().Next(20000, 60000);
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(() =>
		{
			try
			{
				// The loop runs until Close in Dispose makes GetContext throw; the catch then ends
				// the thread quietly, and IsBackground keeps the thread from holding the process
				// open.
				for (int i = 0; ; i++)
				{
					HttpListenerContext ctx = listener.GetContext();
					lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
					// The index is capped at the last reply, so with replies A and B the third and
					// every later request gets B again.
					var (status, body) = replies[Math.Min(i, replies.Length - 1)];
					ctx.Response.StatusCode = status;
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
					ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
					ctx.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	public void Dispose() => listener.Close();
}

public class ServicesTests : IDisposable
{
	private readonly Host host = new Host();

	public ServicesTests() => host.StartClean();

	// A test that points the ad server at its loopback server leaves the setting as it found it.
	public void Dispose() => Environment.SetEnvironmentVariable("AD_BASE_URL", null);

	// Frames go on in real time until the reply has come.
	private void WaitFor(Func<bool> done)
	{
		// Each round steps 0.05 s of game time and sleeps 10 ms so the listener thread can answer.
		// After 300 rounds the loop stops and leaves the outcome to the caller's asserts.
		for (int i = 0; i < 300 && !done(); i++)
		{
			host.Wait(0.05f);
			Thread.Sleep(10);
		}
	}

	private ActNativeAd LoadAd(Loopback server, bool serverside)
	{
		Environment.SetEnvironmentVariable("AD_BASE_URL", server.Url);
		host.Execute("load Stage00");
		var ad = host.Get<ActNativeAd>();
		if (serverside)
		{
			// Reflection sets the private serverside field to its enum member with value 1, and
			// Init runs again with the game manager so the ad starts over under that setting.
			FieldInfo f = typeof(ActNativeAd).GetField("serverside", BindingFlags.Instance | BindingFlags.NonPublic);
			f.SetValue(ad, Enum.ToObject(f.FieldType, 1));
			ad.Init(BaseGameManager.Instance);
		}
		return ad;
	}

	[Fact]
	public void TheNativeAdShowsAListedAdAndRotatesAtTheAnimationsEnd()
	{
		// A reply line is a name followed by two URLs joined by a plus sign. The label shows the
		// name, and OnText opens the first URL, the one that matches os=android in the request.
		using var server = new Loopback((200, "広告A=http://a.example/and+http://a.example/ios\n"));
		LoadAd(server, false);
		var label = host.Get<UILabel>("ActNativeAd");
		WaitFor(() => label.text != "");
		Assert.Equal("広告A", label.text);
		Assert.Equal("ループ開始", host.Get<Animator>("ActNativeAd").State);
		Assert.Contains("act_native.php?hash=000000000000&os=android&aid=10182&serverside=false", server.Requests[0]);

		// Clearing the label first shows that the AnimaFinish event sets the text again at once,
		// from the list already fetched.
		label.text = "";
		host.Anim("ActNativeAd", "AnimaFinish");
		Assert.Equal("広告A", label.text);
		host.Call("ActNativeAd.OnText");
		Assert.Equal("http://a.example/and", Application.OpenedURLs.Last());
		Assert.True(AdInterstitial.IsExclusion);
	}

	[Fact]
	public void TheServerSideAdIsFetchedAgainAtTheAnimationsEnd()
	{
		using var server = new Loopback((200, "広告S=http://s.example/x+http://s.example/y"));
		LoadAd(server, true);
		var label = host.Get<UILabel>("ActNativeAd");
		// In server-side mode the label is filled only after a second request, and each
		// AnimaFinish event fetches once more.
		WaitFor(() => server.Requests.Count == 2 && label.text != "");
		Assert.Equal("広告S", label.text);
		host.Anim("ActNativeAd", "AnimaFinish");
		WaitFor(() => server.Requests.Count == 3);
		Assert.Contains("serverside=true", server.Requests.Last());
		host.Call("ActNativeAd.OnText");
		Assert.Equal("http://s.example/x", Application.OpenedURLs.Last());
	}

	[Fact]
	public void AFailedFetchLogsAndShowsNothing()
	{
		using var server = new Loopback((500, "down"));
		LoadAd(server, false);
		WaitFor(() => Debug.Logs.Any(l => l.Contains("ActNativeAd-->IGetRequest")));
		// A 500 reply ends in a warning log and an empty label.
		Assert.Contains(Debug.Logs, l => l.StartsWith("warning: ActNativeAd-->IGetRequest"));
		Assert.Equal("", host.Get<UILabel>("ActNativeAd").text);
	}

	[Fact]
	public void TheBannerBuildsItsPageAndMarginsAndShowsHidesAndReloads()
	{
		host.Execute("load Stage01");
		host.Execute("call ElraLorBanner.Init");
		var web = host.Get<WebViewObject>("Room01");
		Assert.Equal(Ad.Extension.ServerExamination.BaseURL + "webview/actad/act3dad/act3dbanner.php?os=android&aid=10182", web.URL);
		Assert.Equal(new[] { 0, 0, 0, 1036 }, web.Margins);
		host.Execute("call ElraLorBanner.Show");
		Assert.True(web.IsVisible);
		string page = web.URL;
		// Blanking the page shows that ReLoad brings back the banner's own URL.
		web.LoadURL("about:blank");
		host.Execute("call ElraLorBanner.ReLoad");
		Assert.Equal(page, web.URL);
		host.Execute("call ElraLorBanner.Hide");
		Assert.False(web.IsVisible);
	}

	[Fact]
	public void TheBundleGivesEachSpriteItsAssetAndAMissingOneStopsTheLoading()
	{
		host.Execute("load Parts");
		host.Execute("call ABDataManager.Init");
		Assert.Contains("Sprite_door: door", host.Show());
		Assert.Contains("Sprite_key: key", host.Show());

		// A temporary working folder holds door.png but not key.png, so the second Init finds the
		// key sprite's file missing and logs an error naming the tag and the file.
		string root = Directory.CreateTempSubdirectory().FullName, dir = Path.Combine(root, "Assets/StreamingAssets/AssetBundles/Android/sample");
		Directory.CreateDirectory(dir);
		File.Copy("Assets/StreamingAssets/AssetBundles/Android/sample/door.png", Path.Combine(dir, "door.png"));
		string cwd = Environment.CurrentDirectory;
		try
		{
			Environment.CurrentDirectory = root;
			host.Execute("load Parts");
			host.Execute("call ABDataManager.Init");
		}
		finally { Environment.CurrentDirectory = cwd; }
		Assert.Contains("Sprite_door: door", host.Show());
		Assert.Contains("Sprite_key: no sprite", host.Show());
		Assert.Contains(Debug.Logs, l => l.StartsWith("error: アセットバンドルタグ[sample]/ファイル名[key.png]"));
	}

	[Fact]
	public void TheTextureLoaderHandsOnTheTextureOrNull()
	{
		// The first request gets a 200 with a 3-byte body, and the second gets a 404, which the
		// loader passes on as a null texture.
		using var server = new Loopback((200, "PNG"), (404, "no"));
		host.Execute("call WWWTextureLoader.Create");
		Assert.Contains("texture: 3 bytes", host.Execute("call WWWTextureLoader.LoadTexture " + server.Url + "a.png"));
		Assert.Contains("texture: null", host.Execute("call WWWTextureLoader.LoadTexture " + server.Url + "b.png"));
	}

	[Fact]
	public void PopupsReportYesOrNoAndGoAway()
	{
		host.Execute("call MNWP8Dialog.Create タイトル 本文");
		Assert.Equal("本文", host.Get<MNWP8Dialog>().message);
		Assert.Equal("WP8Dialog: NO\nhidden: WP8Dialog", host.Execute("call MNWP8Dialog.OnCancelDel").Replace(Environment.NewLine, "\n"));
		host.Execute("call MNWP8Dialog.Create t m");
		Assert.StartsWith("WP8Dialog: YES", host.Execute("call MNWP8Dialog.OnOkDel"));
		host.Execute("call MNWP8Message.Create t m");
		Assert.StartsWith("WP8Message: YES", host.Execute("call MNWP8Message.onPopUpCallBack"));
		Assert.Null(World.Find("WP8Message"));
	}

	/// <summary>
	/// A bare subclass whose Instance must be created on demand and named after the type.
	/// </summary>
	public class Service : SA_Singleton<Service> { }

	[Fact]
	public void IdsCountUpOverLaunchesAndTheVendorSingletonCreatesItsInstance()
	{
		Assert.Equal("returned: 1", host.Execute("call SA_IdFactory.NextId"));
		Assert.Equal("returned: 2", host.Execute("call SA_IdFactory.NextId"));
		// Starting the host again is a new launch, yet the next id is 3, so the counter is kept
		// across launches.
		host.Start();
		Assert.Equal("returned: 3", host.Execute("call SA_IdFactory.NextId"));
		Assert.Matches("^returned: [A-Z0-9]{8}$", host.Execute("call SA_IdFactory.RandomString"));
		Assert.Equal("Service", Service.Instance.name);
		Assert.Same(Service.Instance, Service.Instance);
	}

	[Fact]
	public void ThePartsSceneRunsItsHelpersAsTheEngineWould()
	{
		host.Execute("load Parts");
		Assert.True(host.Get<ParticleSystem>("Particle").isPlaying);
		Assert.False(host.Find("DefineEnable").activeSelf);
		// The expected field of view is 115 scaled by the screen height over 960; a height of 1920
		// gives 115 / 0.5 = 230.
		Assert.Contains("FOVCamera: field of view " + 115f / (960f / Screen.height), host.Show());
		Assert.Contains("LabelCopy: コピー元", host.Show());

		host.Execute("call SpriteGroupTweenAlpha.Play");
		Assert.InRange(host.Get<SpriteRenderer>("GroupSprite1").color.a, 0f, 0.3f);
		// Half a second after Play, both group sprites have faded out and are hidden.
		Assert.Equal("hidden: GroupSprite1 GroupSprite2", host.Execute("wait 0.5"));
		host.Execute("call SpriteGroupTweenAlpha.Play 2 1 0");
		Assert.InRange(host.Get<SpriteRenderer>("GroupSprite1").color.a, 0.7f, 0.8f);
		Assert.True(host.Find("GroupSprite1").activeSelf);

		Assert.Equal("shown: 01\nhidden: CameraOption", host.Execute("call CameraOption.SetParams CameraOptions OptionCamera").Replace(Environment.NewLine, "\n"));
		Assert.Equal(40f, host.Get<CameraOption>("01").FOV);
		Assert.Equal(host.Find("OptionCamera").transform.position, host.Find("01").transform.position);
	}

	[Fact]
	public void TheSpareDialsTurnAndTheCookieChoiceAnswers()
	{
		var dials = Scenes.Obj("Dials");
		Scenes.Widget(dials, "FramingoInput02");
		host.Call("FramingoInput02.OnTenkey01");
		host.Wait(0.3f);
		Assert.True(World.Find("btn01_1").activeSelf);

		bool yes = false;
		var cookie = Scenes.Add<Cookie>("CookieChoice");
		// The second button slot is null and Init gets a null second callback, so OnNo at the end
		// must return without throwing.
		Scenes.Set(cookie, "buttons", new List<Uni2DButton> { Scenes.Add<Uni2DButton>("Yes", cookie.gameObject), null });
		cookie.Init(() => yes = true, null);
		cookie.OnYes();
		Assert.True(yes);
		Assert.Equal(1.2f, World.Find("Yes").transform.localScale.x, 3);
		cookie.OnNo();
	}
}
