// The host's stage scenes: a room manager with its cameras, backgrounds, close-ups, items and
// input, and the stage's UI scene ("StageNN_UI" with its "UI Root"). A stage is kept as compact
// data: per background its objects, per close-up its tag and objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EscapeSystem;
using EscapeSystem.ObjReference;
using GameExtention;
using UI;
using UI.TextWindowExtention.Chara;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	public static partial class Scenes
	{
		public const int BgLayer = 8, UpLayer = 9, UILayer = 5;
		private static int placed;

		/// <summary>Each object gets a place of its own, so that a touch finds only it.</summary>
		private static GameObject Placed(string name, GameObject parent, bool active = true, int layer = 0, float z = 0f)
		{
			GameObject go = Obj(name, parent, active);
			go.layer = layer;
			placed++;
			go.transform.position = new Vector3(placed * 2f, layer * 100f, z);
			return go;
		}

		private static T Sprite<T>(string name, GameObject parent, bool active = true) where T : UIWidget
		{
			T sprite = Placed(name, parent, active, UILayer, -5f).AddComponent<T>();
			sprite.gameObject.AddComponent<BoxCollider2D>();
			return sprite;
		}

		/// <summary>A UI kit button: a sprite with its collider, whose click runs the handler with
		/// the arguments given, as its onClick list in the scene file would.</summary>
		private static UI2DSprite Clickable(string name, GameObject parent, MonoBehaviour target, string handler, bool active = true, params object[] args)
		{
			UI2DSprite sprite = Sprite<UI2DSprite>(name, parent, active);
			sprite.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, handler, args));
			return sprite;
		}

		private static ButtonObj Button(string name, GameObject parent, MonoBehaviour target, string handler, bool active = true)
		{
			var button = new ButtonObj();
			Set(button, "button", Clickable(name, parent, target, handler, active));
			return button;
		}

		// Each room object's and key's event that the scene wires, with its handler.
		private static readonly List<(IObjEvent obj, UnityEvent ev, string handler)> wired = new List<(IObjEvent, UnityEvent, string)>();

		/// <summary>What carries the handler Type.Method in the loaded scenes, each with its press:
		/// a UI kit button runs its onClick, a room object or key its event.</summary>
		public static IEnumerable<(GameObject obj, Action press)> Carriers(string type, string method) =>
			World.Objects.SelectMany(g => g.GetComponents<UIButton>()).Where(b => b.onClick.Any(d => d.target?.GetType().Name == type && d.methodName == method))
				.Select(b => (b.gameObject, (Action)(() => EventDelegate.Execute(b.onClick))))
				.Concat(wired.Where(w => w.obj != null && (w.handler.Contains('.') ? w.handler : BaseGameManager.Instance?.GetType().Name + "." + w.handler) == type + "." + method)
					.Select(w => (w.obj.gameObject, (Action)w.ev.Invoke)));

		/// <summary>Runs the handler (a method of the room, or Type.Method of a component in the
		/// scenes) on the event; a handler that takes a GameObject gets the object.</summary>
		public static void Wire(IObjEvent obj, string field, string handler)
		{
			var ev = (UnityEvent)typeof(IObjEvent).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
			wired.Add((obj, ev, handler));
			ev.AddListener(() =>
			{
				string[] parts = handler.Split('.');
				Component target = parts.Length == 1 ? (Component)BaseGameManager.Instance
					: obj.GetComponentsInParent().Concat(World.Objects.SelectMany(g => g.GetComponents<Component>())).First(c => c.GetType().Name == parts[0]);
				MethodInfo m = target.GetType().GetMethod(parts.Last(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { obj.gameObject } : null);
			});
		}

		private static IEnumerable<Component> GetComponentsInParent(this Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				foreach (Component found in t.GetComponents<Component>()) yield return found;
		}

		/// <summary>An object of a background or close-up: "name", "-name" starts hidden,
		/// "~name" starts with its sprite off, "!name" with its collider off, "name*" is animated
		/// (its clip raises OnEvent and OnSystemEvent), "name#Widget" holds a puzzle widget
		/// ("#Widget:N" with N faces a dial), "name=Handler" runs the handler on a tap
		/// ("name=Down=Up": on the press and on the release), "PARENT/name" lies under an object
		/// named before it, "name@FRONT" lies behind FRONT, which takes the touch while it can.</summary>
		private static T EventObj<T>(string spec, GameObject parent, int layer, float z) where T : IObjEvent
		{
			string[] parts = spec.Split('=');
			if (parts[0].Contains('/'))
			{
				parent = parent.GetComponentsInChildren<Transform>(true).Skip(1).First(t => t.name == parts[0].Split('/')[0]).gameObject;
				parts[0] = parts[0].Split('/')[1];
			}
			string marks = new string(parts[0].TakeWhile(c => "-~!".Contains(c)).ToArray());
			string[] place = parts[0].Substring(marks.Length).Split('@');
			GameObject go = Placed(place[0].Split('#')[0].TrimEnd('*'), parent, !marks.Contains('-'), layer, z);
			if (place.Length > 1) go.transform.position = World.Find(place[1]).transform.position + new Vector3(0f, 0f, 0.5f);
			if (place[0].Split('#')[0].EndsWith("*"))
			{
				go.AddComponent<Animator>();
				go.AddComponent<AddEventDelegate>();
				go.AddComponent<AddEventSystem>();
			}
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider2D>();
			T obj = go.AddComponent<T>();
			if (parts.Length > 2) Wire(obj, "downevent", parts[1]);
			if (parts.Length > 1) Wire(obj, "upevent", parts.Last());
			foreach (string widget in place[0].Split('#').Skip(1)) Widget(go, widget.Split(':')[0], widget.Contains(':') ? int.Parse(widget.Split(':')[1]) : 10);
			SaveDataToObj save = go.AddComponent<SaveDataToObj>();
			Set(save, "uni2d", go.GetComponent<SpriteRenderer>());
			Set(save, "coll2d", go.GetComponent<Collider2D>());
			object info = Activator.CreateInstance(typeof(SaveDataToObj).GetNestedType("InitInfo", BindingFlags.NonPublic));
			Set(info, "color", Color.white);
			Set(info, "position", go.transform.localPosition);
			Set(info, "scale", Vector3.one);
			Set(info, "isenable", !marks.Contains('~'));
			Set(info, "iscoll", !marks.Contains('!'));
			Set(save, "initinfo", info);
			return obj;
		}

		/// <summary>A stage: the room manager and its parts. Backgrounds are "stage/bg: objects",
		/// close-ups "tag: objects"; the first background is shown.</summary>
		private static T Stage<T>(string[] backgrounds, string[] closeups) where T : BaseGameManager
		{
			placed = 0;
			GameObject root = Obj(typeof(T).Name);
			T room = root.AddComponent<T>();
			root.AddComponent<ObjReferenceGroup>();
			Add<CommonMethod>("CommonMethod", root);

			var cameras = Add<CameraController>("CameraController", root);
			Set(cameras, "stage_cam", Camera<BgCamera>("BgCamera", cameras.gameObject));
			Set(cameras, "sub_cam", Camera<UpCamera>("UpCamera", cameras.gameObject));
			GameObject upeffect = Obj("UpEffect", cameras.GetBgCamera.gameObject, false);
			upeffect.AddComponent<SpriteRenderer>();
			Set(cameras.GetBgCamera, "upeffect_obj", upeffect);

			var bgmanager = Add<BgObjManager>("BgObjManager", root);
			var stages = new Dictionary<string, GameObject>();
			foreach (string line in backgrounds)
			{
				string[] head = line.Split(':')[0].Split('/');
				if (!stages.ContainsKey(head[0])) stages[head[0]] = Obj(head[0], bgmanager.gameObject, stages.Count == 0);
				GameObject bg = Obj(head[1], stages[head[0]], stages[head[0]].transform.childCount == 0);
				foreach (string spec in line.Substring(line.IndexOf(':') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
					EventObj<BgObjEvent>(spec, bg, BgLayer, 0f);
			}

			var upmanager = Add<UpScreenManager>("UpScreenManager", root);
			foreach (string line in closeups.Concat(new[] { "ドリンク選択: ドリンクはい=DrinkCookie.OnYes ドリンクいいえ=DrinkCookie.OnNo", "クッキー選択: クッキーはい=DrinkCookie.OnYes クッキーいいえ=DrinkCookie.OnNo" }))
			{
				GameObject up = Add<UpObj>(line.Split(':')[0], upmanager.gameObject).gameObject;
				up.layer = UpLayer;
				foreach (string spec in line.Substring(line.IndexOf(':') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
					if (spec.StartsWith("#")) Widget(up, spec.Substring(1));
					else EventObj<UpObjEvent>(spec, up, UpLayer, -1f);
			}
			foreach (UpObj choice in upmanager.GetComponentsInChildren<UpObj>(true).Where(u => u.name.EndsWith("選択")))
			{
				var drinkcookie = choice.gameObject.AddComponent<DrinkCookie>();
				Set(drinkcookie, "buttons", choice.GetComponentsInChildren<UpObjEvent>(true).Select(b => b.gameObject.AddComponent<Uni2DButton>()).ToList());
			}

			var input = Add<InputEventTrigger>("InputEventTrigger", root);
			Set(input, "bgobjlayers", (LayerMask)(1 << BgLayer));
			Set(input, "upobjlayers", (LayerMask)(1 << UpLayer));
			Add<ItemManager>("ItemManager", root);

			var effect = Add<RoomEffect>("RoomEffect", root);
			GameObject self = Obj("Effect", effect.gameObject, false);
			Set(effect, "self", self);
			foreach (string part in new[] { "cardobj", "keyobj", "cardtokeyobj", "glory", "flush" })
				Set(effect, part, Obj("Effect" + part, self, false));
			GameObject cards = Obj("EffectCards", self);
			for (int i = 0; i < 5; i++) Obj("EffectCard0" + i, cards, false);
			Set(effect, "cardsobj", cards.transform);
			return room;
		}

		/// <summary>A puzzle widget: its keys ("0", "1", … after the numbers of its key handlers,
		/// the OK button after the dials), each an event object on the widget's layer wired to its
		/// handler (on the press, and its release handler on the release, where it has one), with a
		/// pushed look "0押"; the hands that its keys turn, and the faces of each dial (the first
		/// shown).</summary>
		public static void Widget(GameObject go, string typename, int faces = 10)
		{
			Component widget = go.AddComponent(typeof(BaseGameManager).Assembly.GetType(typename));
			if (widget is UITweener tween) tween.enabled = false;
			var handlers = widget.GetType().GetMethods().Select(m => System.Text.RegularExpressions.Regex.Match(m.Name, @"^On(Tenkey|Btn|Cake)(\d\d)$"))
				.Where(m => m.Success).ToDictionary(m => int.Parse(m.Groups[2].Value), m => m.Value);
			if (widget.GetType().GetMethods().FirstOrDefault(m => m.Name.StartsWith("OnOk")) is MethodInfo ok) handlers[handlers.Keys.DefaultIfEmpty(-1).Max() + 1] = ok.Name;
			Type keytype = go.GetComponent<IObjEvent>()?.GetType() ?? typeof(UpObjEvent);
			var keyobjs = handlers.Keys.OrderBy(i => i).Select(i => Placed(i.ToString(), go, true, go.layer, -2f)).ToList();
			foreach (GameObject key in keyobjs)
			{
				key.AddComponent<BoxCollider2D>();
				string handler = handlers[int.Parse(key.name)], release = "Release" + handler.Substring(2);
				var ev = (IObjEvent)key.AddComponent(keytype);
				bool released = widget.GetType().GetMethod(release) != null;
				if (released) Wire(ev, "downevent", typename + "." + handler);
				Wire(ev, "upevent", typename + "." + (released ? release : handler));
			}
			foreach (FieldInfo f in widget.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (f.Name == "cols") f.SetValue(widget, keyobjs.Select(k => k.GetComponent<Collider2D>()).ToList());
				else if (f.Name == "pushs" || f.Name == "pushes") f.SetValue(widget, keyobjs.Select(k => Obj(k.name + "押", k, false)).ToList());
				else if (f.Name == "rotas") f.SetValue(widget, keyobjs.Select(k => { var t = Add<TweenRotation>(k.name + "針", go); t.enabled = false; return t; }).ToList());
				else if (f.FieldType == typeof(List<GameObject>) && f.Name == "rabbit") f.SetValue(widget, keyobjs.Select(k => Obj(k.name + "うさぎ", go, false)).ToList());
				else if (f.FieldType == typeof(List<GameObject>))
				{
					// The face shown first is the one that the widget's count for this dial starts at.
					int shown = widget.GetType().GetField(f.Name + "cnt", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(widget) is int n ? n : 0;
					var list = Enumerable.Range(0, widget is CakeChange ? 3 : faces).Select(i => Obj(f.Name + "_" + i, go, i == shown)).ToList();
					if (widget is CakeChange) list.ForEach(face => face.AddComponent<TweenPosition>().enabled = false);
					f.SetValue(widget, list);
				}
			}
		}

		private static T Camera<T>(string name, GameObject parent) where T : BaseCamera
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<Camera>();
			Set(go.AddComponent<T>(), "_camera", go.AddComponent<tk2dCamera>());
			Set(go.GetComponent<T>(), "bloom", go.AddComponent<BloomOptimized>());
			Set(go.GetComponent<T>(), "fxpro", go.AddComponent<FxPro>());
			Set(go.GetComponent<T>(), "gauss", go.AddComponent<Gauss>());
			return go.GetComponent<T>();
		}

		/// <summary>The stage's UI scene: "UI Root" with the toolbars, menu, cards, options,
		/// text window and stage clear screen.</summary>
		private static void StageUI(int stage)
		{
			placed = 0;
			GameObject root = Obj("UI Root");
			var manager = root.AddComponent<UIManager>();
			Add<Camera>("UICamera", root).gameObject.AddComponent<UICamera>();

			var toolbar = Add<UIToolBar>("ToolBar", root);
			var bottombar = Add<UIBottombar>("Bottombar", toolbar.gameObject);
			bottombar.gameObject.AddComponent<UIAnchor>();
			Set(toolbar, "bottombar", bottombar);
			foreach (string arrow in new[] { "left", "right" })
			{
				var obj = new UIBottombar.ArrowObj();
				Set(obj, "_arrow", Sprite<UI2DSprite>(arrow == "left" ? "LeftArrow" : "RightArrow", bottombar.gameObject));
				Set(bottombar, arrow, obj);
			}
			Set(bottombar, "upclose", Button("UpClose", bottombar.gameObject, toolbar, "OnUpClose"));
			Set(bottombar, "bgupclose", Button("BgUpClose", bottombar.gameObject, toolbar, "OnBgUpClose", false));
			var joystick = Add<UIJoyStick>("JoyStick", bottombar.gameObject);
			Set(joystick, "joystick", Sprite<UI2DSprite>("JoyStickKnob", joystick.gameObject));
			Set(joystick, "bgsprite", Sprite<UI2DSprite>("JoyStickBg", joystick.gameObject));
			Set(bottombar, "joystick", joystick);

			var topbar = Add<UITopbar>("Topbar", toolbar.gameObject);
			Set(topbar, "home", Button("TopHome", topbar.gameObject, toolbar, "OnHome"));
			Set(topbar, "select", Button("TopSelect", topbar.gameObject, toolbar, "OnSelect"));
			var number = Add<UILabel>("StageNumber", topbar.gameObject);
			number.text = "STAGE " + stage;
			Set(topbar, "stagenumber", number);
			Set(toolbar, "topbar", topbar);

			var menu = Add<UIMenu>("Menu", root);
			GameObject menubody = Obj("MenuBody", menu.gameObject, false);
			Set(menu, "body", menubody);
			Set(menu, "button", new UIMenu.Button {
				home = Button("Menuhome", menubody, menu, "OnHome"), stageselect = Button("Menustageselect", menubody, menu, "OnSelect"),
				back = Button("Menuback", menubody, menu, "OnBack"), hint = Button("Menuhint", menubody, menu, "OnHint"),
				answer = Button("Menuanswer", menubody, menu, "OnAnswer"), mail = Button("Menumail", menubody, menu, "OnMail") });
			Set(menu, "dltextpaths", new List<string>());
			Set(menu, "hintclose", Clickable("HintClose", menubody, menu, "OnHintClose", false).gameObject);
			var webview = Add<NGUIWebview>("HintWebview", menu.gameObject);
			Set(webview, "url", Ad.Extension.ServerExamination.BaseURL + "hint");
			Set(menu, "hintwebview", webview);

			var view = Add<UIHintView>("HintView", menu.gameObject);
			Set(view, "body", Obj("HintViewBody", view.gameObject, false));
			Set(view, "editor_button", Add<UIButton>("HintEditor", view.gameObject));
			var scroll = Add<UIScrollView>("HintViewScroll", view.gameObject);
			scroll.gameObject.AddComponent<UIPanel>();
			Set(view, "scrollview", scroll);
			Set(view, "center", scroll.gameObject.AddComponent<UICenterOnChild>());
			Set(view, "textlabel", Add<UILabel>("HintViewText", scroll.gameObject, false));
			Set(view, "infolabel", Add<UILabel>("HintViewInfo", view.gameObject));
			Set(view, "hinttextdl", Add<HintTextDL>("HintTextDL", view.gameObject));
			Set(menu, "hintview", view);

			// Hint sets of 2, 1 and 3 pages, opened by the icons "0", "1" and "2".
			var hint = Add<UIHint>("Hint", menu.gameObject);
			GameObject hintbody = Obj("HintBody", hint.gameObject, false);
			Set(hint, "hintobj", hintbody);
			GameObject icons = Obj("HintIcons", hintbody);
			Set(hint, "iconobj", icons);
			GameObject pages = Obj("HintPages", hint.gameObject);
			int[] counts = { 2, 1, 3 };
			for (int i = 0; i < counts.Length; i++)
			{
				Clickable(i.ToString(), icons, hint, "OnIcon", true, i.ToString());
				GameObject set = Obj("HintSet" + i, pages);
				for (int j = 0; j < counts[i]; j++) Obj("HintPage" + i + j, set);
			}
			Set(hint, "pageobj", pages.transform);
			var hintscroll = Add<UIScrollView>("HintScroll", hintbody, false);
			hintscroll.gameObject.AddComponent<UICenterOnChild>();
			Obj("HintContent", hintscroll.gameObject);
			Set(hint, "scrollview", hintscroll);
			Set(hint, "scrollarrows", new List<GameObject> { Clickable("HintLeft", hintbody, hint, "OnArrowLeft", false).gameObject, Clickable("HintRight", hintbody, hint, "OnArrowRight", false).gameObject });
			Clickable("HintBodyClose", hintbody, hint, "OnClose");

			var clear = Add<UIStageClear>("StageClear", root);
			GameObject panel = Obj("ClearPanel", clear.gameObject, false);
			Set(clear, "panel", panel);
			Set(clear, "clearfade", Obj("ClearFade", panel, false));
			Set(clear, "fadesprite", Obj("ClearFadeSprite", panel));
			var clearbutton = Clickable("ClearButton", panel, clear, "OnClearButton").gameObject.AddComponent<TweenAlpha>();
			clearbutton.enabled = false;
			Set(clear, "clearbutton", clearbutton);
			GameObject screen = Obj("ClearScreen", panel, false);
			Set(clear, "clearobj", screen);
			foreach (string button in new[] { "Home", "Select", "Retry", "Next", "Mail" }) Clickable("Clear" + button, screen, clear, "On" + button);

			var text = Add<UITextWindow>("TextWindow", root);
			GameObject body = Obj("TextBody", text.gameObject, false);
			Set(text, "body", body);
			Set(text, "nameplate", Option<UITextWindowNamePlate>("NamePlate", body));
			Set(text, "windowlabel", Option<UITextWindowLabel>("WindowLabel", body));
			Set(text, "textasset", stage == 0 ? Dialogue() : new TextDataAsset());
			var chara = Add<UITextWindowChara>("Chara", body);
			var slot = new CharaSprite();
			Set(slot, "point", "center");
			Set(slot, "img", Add<UI2DSprite>("CharaImage", chara.gameObject, false));
			Set(slot, "face", Add<UI2DSprite>("CharaFace", chara.gameObject, false));
			Set(chara, "charas", new List<CharaSprite> { slot });
			Set(text, "chara", chara);
			Set(text, "sendbutton", Clickable("SendButton", body, text, "OnSend", false).GetComponent<Collider2D>());
			Clickable("TextClose", body, text, "OnClose");

			var card = Add<UICard>("Card", root);
			Set(card, "selfs", Enumerable.Range(0, 5).Select(i => Add<UI2DSprite>("Card0" + i, card.gameObject)).ToList());

			var nativead = Add<ActNativeAd>("ActNativeAd", root);
			Set(nativead, "self", nativead.gameObject);
			Set(nativead, "textlabel", nativead.gameObject.AddComponent<UILabel>());
			Set(nativead, "anima", nativead.gameObject.AddComponent<Animator>());

			var option = Add<UIAliceOption>("AliceOption", root);
			Set(option, "colpanel", Obj("ColPanel", option.gameObject, false));
			Set(option, "panel", Obj("GomadarePanel", option.gameObject, false));
			Set(option, "gomadare_finish", Button("GomadareFinish", option.gameObject, option, "OnGomadareFinish", false));
			Set(option, "adclose", Button("AdClose", option.gameObject, option, "OnAdHide", false));
		}

		/// <summary>The test room's text data: one dialogue of three lines, and its character.</summary>
		private static TextDataAsset Dialogue()
		{
			var asset = new TextDataAsset();
			var alice = new TextDataAsset.TextureData { charatag = "アリス", chara = new Sprite { name = "アリス" } };
			alice.faces.Add(new Sprite { name = "笑顔" });
			asset.charas.Add(alice);
			var data = new TextDataAsset.TextData { leveltag = "Stage00", calltag = "はじめ" };
			data.dataobjs.Add(new TextDataAsset.DataObj { text = "ようこそ。", charatag = "アリス", facetag = "笑顔", charaname = "アリス", point = "center" });
			data.dataobjs.Add(new TextDataAsset.DataObj { text = "扉はしまっている。" });
			data.dataobjs.Add(new TextDataAsset.DataObj { text = "鍵をさがそう。", charaname = "アリス", sendspeed = 0.2f });
			asset.texts.Add(data);
			return asset;
		}

		private static T Option<T>(string name, GameObject parent) where T : UI.TextWindowExtention.Option.UITextWindowOption
		{
			T option = Add<T>(name, parent);
			Set(option, "body", option.gameObject);
			Set(option, "label", option.gameObject.AddComponent<UILabel>());
			return option;
		}

		/// <summary>Room00, the test room.</summary>
		private static void Stage00()
		{
			Room00 room = Stage<Room00>(new[] { "背景/01: テスト=Test", "背景/02: 時計", "背景/空の門: 脱出ドア*", "ステージクリア/ステージクリア:" }, new[] { "アイテム鍵: 鍵穴" });
			room.gameObject.AddComponent<EscapeDoor>();
			var tween = World.Find("テスト").AddComponent<TweenPosition>();
			tween.from = tween.transform.localPosition;
			tween.to = tween.from + new Vector3(0f, 1f, 0f);
			tween.enabled = false;
		}
	}
}
