using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using ABData;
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
		int port = new System.Random().Next(20000, 60000);
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(() =>
		{
			try
			{
				for (int i = 0; ; i++)
				{
					HttpListenerContext ctx = listener.GetContext();
					lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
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

public class ServicesTests
{
	private readonly Host host = new Host();

	public ServicesTests() => host.StartClean();

	// Frames go on in real time until the reply has come.
	private void WaitFor(Func<bool> done)
	{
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
			FieldInfo f = typeof(ActNativeAd).GetField("serverside", BindingFlags.Instance | BindingFlags.NonPublic);
			f.SetValue(ad, Enum.ToObject(f.FieldType, 1));
			ad.Init(BaseGameManager.Instance);
		}
		return ad;
	}

	[Fact]
	public void TheNativeAdShowsAListedAdAndRotatesAtTheAnimationsEnd()
	{
		using var server = new Loopback((200, "広告A=http://a.example/and+http://a.example/ios\n"));
		try
		{
			LoadAd(server, false);
			var label = host.Get<UILabel>("ActNativeAd");
			WaitFor(() => label.text != "");
			Assert.Equal("広告A", label.text);
			Assert.Equal("ループ開始", host.Get<Animator>("ActNativeAd").State);
			Assert.Contains("act_native.php?hash=000000000000&os=android&aid=10182&serverside=false", server.Requests[0]);

			label.text = "";
			host.Anim("ActNativeAd", "AnimaFinish");
			Assert.Equal("広告A", label.text);
			host.Call("ActNativeAd.OnText");
			Assert.Equal("http://a.example/and", Application.OpenedURLs.Last());
			Assert.True(AdInterstitial.IsExclusion);
		}
		finally { Environment.SetEnvironmentVariable("AD_BASE_URL", null); }
	}

	[Fact]
	public void TheServerSideAdIsFetchedAgainAtTheAnimationsEnd()
	{
		using var server = new Loopback((200, "広告S=http://s.example/x+http://s.example/y"));
		try
		{
			LoadAd(server, true);
			var label = host.Get<UILabel>("ActNativeAd");
			WaitFor(() => server.Requests.Count == 2 && label.text != "");
			Assert.Equal("広告S", label.text);
			host.Anim("ActNativeAd", "AnimaFinish");
			WaitFor(() => server.Requests.Count == 3);
			Assert.Contains("serverside=true", server.Requests.Last());
			host.Call("ActNativeAd.OnText");
			Assert.Equal("http://s.example/x", Application.OpenedURLs.Last());
		}
		finally { Environment.SetEnvironmentVariable("AD_BASE_URL", null); }
	}

	[Fact]
	public void AFailedFetchLogsAndShowsNothing()
	{
		using var server = new Loopback((500, "down"));
		try
		{
			LoadAd(server, false);
			WaitFor(() => Debug.Logs.Any(l => l.Contains("ActNativeAd-->IGetRequest")));
			Assert.Contains(Debug.Logs, l => l.StartsWith("warning: ActNativeAd-->IGetRequest"));
			Assert.Equal("", host.Get<UILabel>("ActNativeAd").text);
		}
		finally { Environment.SetEnvironmentVariable("AD_BASE_URL", null); }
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
		web.LoadURL("about:blank");
		host.Execute("call ElraLorBanner.ReLoad");
		Assert.Equal(page, web.URL);
		host.Execute("call ElraLorBanner.Hide");
		Assert.False(web.IsVisible);
	}

	[Fact]
	public void AssetBundleSpritesLoadInNameOrderAndAMissingOneStopsTheLoading()
	{
		string root = Directory.CreateTempSubdirectory().FullName, dir = Path.Combine(root, "Assets/StreamingAssets/AssetBundles/Android");
		Directory.CreateDirectory(Path.Combine(dir, "tag1"));
		File.WriteAllText(Path.Combine(dir, "tag1", "door.png"), "");
		File.WriteAllText(Path.Combine(dir, "tag1", "key.png"), "");
		var data = new AssetBundleData();
		foreach (string name in new[] { "door", "key", "lost" }) data.entries.Add(new AssetBundleData.Entry { spritename = name, tag = "tag1" });
		var manager = Scenes.Add<ABDataManager>("ABDataManager");
		Scenes.Set(manager, "data", data);
		var sprites = new Dictionary<string, SpriteRenderer>();
		foreach (var (obj, sprite) in new[] { ("02", "key"), ("00", "door"), ("01", "lost"), ("03", "key") })
		{
			var to = Scenes.Add<ABDataToSprite>(obj, manager.gameObject);
			Scenes.Set(to, "spritename", sprite);
			Scenes.Set(to, "renderer", sprites[obj] = to.gameObject.AddComponent<SpriteRenderer>());
		}
		string cwd = Environment.CurrentDirectory;
		try
		{
			Environment.CurrentDirectory = root;
			manager.Init();
			host.Wait(0.5f);
		}
		finally { Environment.CurrentDirectory = cwd; }
		Assert.Equal("door", sprites["00"].sprite.name);
		Assert.Null(sprites["01"].sprite);
		Assert.Null(sprites["02"].sprite);
		Assert.Contains(Debug.Logs, l => l.StartsWith("error: アセットバンドルタグ[tag1]/ファイル名[lost.png]"));
	}

	[Fact]
	public void TheTextureLoaderHandsOnTheTextureOrNull()
	{
		using var server = new Loopback((200, "PNG"), (404, "no"));
		var loaded = new List<Texture2D>();
		var loader = WWWTextureLoader.Create();
		loader.OnLoad += loaded.Add;
		loader.LoadTexture(server.Url + "a.png");
		WaitFor(() => loaded.Count == 1);
		Assert.Equal("PNG", System.Text.Encoding.UTF8.GetString(loaded[0].data));
		loader.LoadTexture(server.Url + "b.png");
		WaitFor(() => loaded.Count == 2);
		Assert.Null(loaded[1]);
	}

	[Fact]
	public void PopupsReportYesOrNoAndGoAway()
	{
		var results = new List<MNDialogResult>();
		var dialog = MNWP8Dialog.Create("タイトル", "本文");
		Assert.Equal("本文", dialog.message);
		dialog.OnComplete += results.Add;
		dialog.OnCancelDel();
		Assert.True(dialog == null);
		var ok = MNWP8Dialog.Create("t", "m");
		ok.OnComplete += results.Add;
		ok.OnOkDel();
		var message = MNWP8Message.Create("t", "m");
		message.OnComplete += results.Add;
		message.onPopUpCallBack();
		Assert.Equal(new[] { MNDialogResult.NO, MNDialogResult.YES, MNDialogResult.YES }, results);
		Assert.Null(World.Find("WP8Message"));
	}

	public class Service : SA_Singleton<Service> { }

	[Fact]
	public void IdsCountUpAndAreKeptAndTheVendorSingletonCreatesItsInstance()
	{
		Assert.Equal(1, SA_IdFactory.NextId);
		Assert.Equal(2, SA_IdFactory.NextId);
		Assert.Equal(2, PlayerPrefs.GetInt("SA_IdFactory_Key"));
		Assert.Equal(8, SA_IdFactory.RandomString.Length);
		Assert.Equal("Service", Service.Instance.name);
		Assert.Same(Service.Instance, Service.Instance);
	}

	[Fact]
	public void HelperComponentsDoWhatTheirCodeSays()
	{
		var group = Scenes.Add<SpriteGroupTweenAlpha>("Group");
		var sprite = Scenes.Add<SpriteRenderer>("Sprite", group.gameObject);
		Scenes.Set(group, "tween_groups", new List<SpriteRenderer> { sprite });
		bool finished = false;
		group.OnFinished = () => finished = true;
		group.Play(0.5f, 1f, 0f);
		host.Wait(0.25f);
		Assert.InRange(sprite.color.a, 0.3f, 0.7f);
		host.Wait(0.5f);
		Assert.True(finished);
		Assert.False(sprite.gameObject.activeSelf);

		GameObject particle = Scenes.Obj("Particle", null, false);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<ParticleBuffer>();
		particle.SetActive(true);
		Assert.True(particle.GetComponent<ParticleSystem>().isPlaying);

		Assert.False(Scenes.Add<DefineEnable>("Defined").gameObject.activeSelf);

		var camera = Scenes.Add<Camera>("FovCamera");
		camera.gameObject.AddComponent<CameraFOV>();
		host.Wait(0.1f);
		Assert.Equal(115f / (960f / Screen.height), camera.fieldOfView, 3);

		var dials = Scenes.Obj("Dials");
		Scenes.Widget(dials, "FramingoInput02");
		host.Call("FramingoInput02.OnTenkey01");
		host.Wait(0.3f);
		Assert.True(World.Find("btn01_1").activeSelf);

		bool yes = false;
		var cookie = Scenes.Add<Cookie>("CookieChoice");
		Scenes.Set(cookie, "buttons", new List<Uni2DButton> { Scenes.Add<Uni2DButton>("Yes", cookie.gameObject), null });
		cookie.Init(() => yes = true, null);
		cookie.OnYes();
		Assert.True(yes);
		Assert.Equal(1.2f, World.Find("Yes").transform.localScale.x, 3);
		cookie.OnNo();
	}

	[Fact]
	public void ACameraOptionTakesTheCamerasPlaceAndFieldOfView()
	{
		host.Execute("load Stage00");
		var option = Scenes.Add<CameraOption>("Option");
		var parent = Scenes.Obj("Options");
		BaseCamera camera = BaseGameManager.Instance.GetCameraCon.GetBgCamera;
		camera.transform.position = new Vector3(1f, 2f, 3f);
		camera.FOV = 40f;
		option.SetParams(parent.transform, camera);
		Assert.Equal(new Vector3(1f, 2f, 3f), option.transform.position);
		Assert.Equal(40f, option.FOV);
		Assert.Equal("01", option.name);
	}
}
