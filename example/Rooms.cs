// The five stages' rooms as compact data: per background its objects, per close-up its tag and
// objects (see Scenes.Stage and EventObj for the notation).
using System;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Stage 01: Room01 and its five puzzles.</summary>
		private static void Stage01()
		{
			Room01 room = Stage<Room01>(
			new[] {
				"ベース/ベース: -ベースケージ01 !ベースケージタップ02=Room01_05.OnCage02 ベースケージタップ=OnCage ~ベース砂糖 ~ベースケージ02 ~ベースケージカードなし ~ベース絵画=OnArt ベースソファ=OnSofaCap ベースフラッグ=OnFlag ベース棚=OnShelf ベースキノコ=OnMashroom ベース茶色ドア=OnBrownDoor ベース桃色ドア=OnPinkDoor ベース青色ドア=OnBlueDoor ベース黄色ドア=OnYellowDoor",
				"小さい時ベース/小さい時ベース: ~小さい背景砂糖 ~絵画小さい背景上げ ~小さい背景ケージ01 ~小さい背景ケージ02 小さい背景カップ=OnS_BaseCup 小さい背景青いドア=OnS_BaseBlueDoor",
				"絵画/絵画: " + string.Join(" ", Enumerable.Range(0, 6).Select(i => "絵画テンキー0" + i + "=TenkeyRabbit.OnTenkey0" + i + "=TenkeyRabbit.ReleaseTenkey0" + i)) + " -絵画上げ 絵画上げ/~絵画ボタン押=Room01_05.OnArtButon 絵画マネージャ#TenkeyRabbit",
				"ソファ/ソファ: クッション=OnCussion -クッションあげ=OnCussion クッションあげ/茶色鍵=Room01_01.OnBrownKey ~カップアート開いた後=OnCap ~ソファ砂糖=OnSugar",
				"ケージ/ケージ01: ",
				"ケージ/ケージ02: ~ケージカード取った後=Room01_05.OnCard05",
				"フラッグ/フラッグ: ボタン00 ボタン01 ボタン02 ボタン03 テンキーマネージャ#TenkeyFlag",
				"棚/棚: 棚帽子=OnHat 棚うさぎ=OnUsagi",
				"キノコ/キノコ: キノコ本体=Room01_03.OnMashRoom",
				"茶色ドア/茶色ドア: 茶色ドア扉=Room01_01.OnBrownDoor -茶色ドアオープン 茶色ドアオープン/~茶色ドアカード取った後=Room01_01.OnCard01 -茶色ドアエフェクト* 茶色ドアオープン/~茶色ドア箱取った後=Room01_02.OnWhiteBox 茶色ドアオープン/~茶色緑ドアボタン=Room01_03.OnGreenDoor",
				"桃色ドア/桃色ドア: 桃色ドア扉=Room01_02.OnPinkOpen -桃色ドア開け -桃色ドアエフェクト* ~桃色ドアアート開いた後",
				"青色ドア/青色ドア: 青色ドア扉=Room01_04.OnBlueDoor -青色ドア蓋外れ 青色ドア蓋外れ/~青色ドア鍵取った後=Room01_04.OnBlueDoorKey -青色ドア開け 青色ドア開け/~青色ドアハンマー取った後=Room01_05.OnHammer -青色ドアエフェクト*",
				"カップ/カップ: ~カップカード取った後",
				"棚アップ/棚アップ: ",
				"砂糖/砂糖: ~砂糖開け=Room01_05.OnSugar ~砂糖メモ取った後@砂糖開け=Room01_05.OnMemo",
				"帽子/帽子: 帽子本体=OnUpHat -帽子あげ=OnUpHat 帽子あげ/~帽子あげナイフ取った後=Room01_03.OnKnife",
				"小さい時カップ/小さい時カップ01: ~小さい時カップ絵画あげ 小さい時カップ01奥=OnS_Cup01",
				"小さい時カップ/小さい時カップ02: 小さい時カップ02奥=OnS_Cup02",
				"小さい時カップ/小さい時カップ03: ~小さい時カップカード取った後=Room01_04.OnCard04 小さい時カップ03中=Room01_04.OnCupInCard",
				"小さい時青いドア/小さい時青いドア: 青ドア扉=Room01_04.OnSBlueDoor -青ドア開け 青ドア開け/~青ドアアイテム取った後=Room01_04.OnCookie 青ドア開け/~青ドア鍵取った後",
				"黄色ドア開け/黄色ドア開け: 黄色ドア出口=OnYellowDoorOpen",
				"桃色ドア内/桃色ドア内: ~桃色ドア内カード取り=Room01_02.OnCard02 ~桃色ドア内栓抜き取り=Room01_02.OnOpener ~桃色ドア内両方取り",
				"緑色ドア/緑色ドア: ~緑ドアボタン=Room01_03.OnUpGreenDoor -緑ドア開け 緑ドア開け/~緑ドアボトル取った後=Room01_03.OnBottle 緑ドア開け/~緑ドアカード取った後=Room01_03.OnCard03 -緑色ドアエフェクト*",
				"緑ドアボタン/緑ドアボタン: きのこマネージャ#TenkeyFlag",
				"小さい時メモアップ/小さい時メモアップ: ",
				"小さい時青いドアアップ/小さい時青いドアアップ: 青色ドアテンキーマネージャ#TenkeyBlueDoor",
			},
			new[] {
				"アイテム茶色鍵: ",
				"アイテムボックス: 白い箱=Room01_02.OnUpWhiteBox -白い箱開け=Room01_02.OnCandy",
				"箱ボタン: #TenkeyBox",
				"アイテムキャンディ: キャンディ=Room01_02.OnUpCandy",
				"アイテムキャンディアップ: キャンディ棒=Room01_02.OnUpCandyStick",
				"アイテム栓抜き: ",
				"アイテムナイフ: ",
				"アイテムきのこボタン: ",
				"アイテムボトル: ボトル=Room01_03.OnUpBottle !~ボトルオープン=OnUpDrink",
				"アイテム青色鍵: ",
				"アイテムクッキー: !クッキー=OnUpCookie",
				"アイテムハンマー: ",
				"アイテムメモ02: ",
				"アイテムクリア鍵01: ",
			});
			Parts(room, typeof(Room01_01), typeof(Room01_02), typeof(Room01_03), typeof(Room01_04), typeof(Room01_05));
		}

		// The room's puzzle parts and its banner sit on the room's object.
		private static void Parts(BaseGameManager room, params Type[] parts)
		{
			foreach (Type part in parts) room.gameObject.AddComponent(part);
			room.gameObject.AddComponent<ElraLorBanner>();
		}

		/// <summary>Stage 02: Room02 and its five puzzles.</summary>
		private static void Stage02()
		{
			Room02 room = Stage<Room02>(
			new[] {
				"背景/ベース: ~通常時ポット ~電気カードベース ~通常時時計 ベーステーブル=OnBaseTable ベース皿=OnBaseDish ベースソファ=OnBaseSofa ベース猫=OnBaseCat ベース赤色ドア=OnBaseDoor ベース宝箱A=OnBaseBox01 ベーストランプ=OnBaseTrump ベースシャンデリア=OnBaseLight ベース時計=OnBaseWatch ベース左側=OnBaseLeft",
				"背景/大きい時ベース: ~大きい時足跡 ~ポッド大きい時 ~時計大きい時 大きい時ベース木=OnBigTree 大きい時ベースシャンデリア=OnBigLight",
				"背景/宝箱A: 宝箱A蓋=Room02_03.OnUpBox -宝箱A開 宝箱A開/~クッキー取った後=Room02_03.OnCookie -宝箱Aエフェクト*",
				"背景/宝箱B: 宝箱B蓋=Room02_05.OnTreasureB -宝箱B開 宝箱B開/~カード5枚目取った後=Room02_05.OnCard05 -宝箱Bエフェクト*",
				"背景/左側: ~人参装着後左側 左側人参=OnBaseCarrot",
				"背景/ソファ: ソファクッション=OnCussion -ソファクッションあげ=OnCussion ソファクッションあげ/~カード１枚目=Room02_01.OnCard01 ソファ背もたれ=Room02_04.OnSofaBack",
				"背景/ソファ裏: !~カード4枚目=Room02_04.OnCard04 ソファ裏宝箱=OnBaseBox02",
				"背景/赤色ドア: 赤色ドア扉=OnUpRedDoor -クリアドア開=OnRedDoorOpen ~赤色ドア足跡01 ~赤色ドア足跡02 -赤色ドアエフェクト* 赤色ドア壁=Room02_02.OnWall",
				"背景/テーブル: ~テーブル足跡01 ~テーブル足跡02 ~ポッド=Room02_03.OnPod ~コーヒー注いだ後 テーブルカップ=OnBaseCup テーブル皿=Room02_04.OnTableDish",
				"背景/時計01: ~鳥カード落ちた後 -鳥カードくわえ -時計左前=OnWatchLeft -時計左後=OnWatchLeft -時計右前=OnWatchRight -時計右後=OnWatchRight 左青針前 左赤針前 右青針前 右赤針前",
				"背景/大きい時木: ~ボトル取った後 大きい時木幹=Room02_03.OnUpWood",
				"背景/皿: ",
				"背景/カップ: コーヒー満タン#TweenAlpha=Room02_03.OnUpCup -コーヒー注ぎ -コーヒー煙",
				"背景/猫: !~猫台座カード後=Room02_02.OnCard02 ~猫台座下 -猫左手 -猫右手 -猫エフェクト* 猫の手マネージャ#TenkeyFlag",
				"背景/トランプ: ",
				"背景/シャンデリア: ~通常時シャンデリアカード",
				"背景/時計左: -左正解前 -左正解後 小さい時計マネージャ#ClockMove",
				"背景/時計右: ~正解後ひよこ右 -右正解前 -右正解後 大時計マネージャ#ClockMove",
				"背景/人参: ~人参使用=Room02_05.OnSideWallCarrot ~うさぎ人参 !文字タップ=OnBaseText",
				"背景/文字: ",
				"背景/大きい時シャンデリア: ~3枚目カード取った後=Room02_03.OnCard03",
				"背景/壁: ~足跡後 -猫の顔 壁草*=Room02_02.OnUpWall 猫の目* 猫の足*",
				"背景/宝Aボタン: 宝箱Aマネージャ#TenkeyFlag",
				"背景/大きい時木アップ: ~アップボトル取った後=Room02_03.OnBottle 木の扉=Room02_05.OnWoodDoor -隠し扉 隠し扉/~人参取った後=Room02_05.OnCarrot",
				"背景/宝Bボタン: 宝箱Bマネージャ#BoxBInput",
			},
			new[] {
				"アイテムポッド: ",
				"アイテムクッキー: クッキー=OnUpCookie",
				"アイテムボトル02: ボトル=OnUpDrink",
				"アイテム人参: ",
				"アイテムクリア鍵02: ",
			});
			Parts(room, typeof(Room02_01), typeof(Room02_02), typeof(Room02_03), typeof(Room02_04), typeof(Room02_05));
		}

	
		/// <summary>Stage 03: Room03 and its five puzzles.</summary>
		private static void Stage03()
		{
			Room03 room = Stage<Room03>(
			new[] {
				"背景/ベース: 青色風船ベース 赤色風船ベース 黄色風船ベース 桃色風船ベース 緑色風船ベース ~ベース虫眼鏡 ~ベース花開き ~ベースカード2枚目 ~ベースグラス ~ベーステーブル黒 ~ベース土出現=Room03_04.OnGrand ~土掘った後ベース ~カード04取得後ベース 太陽ベース#TweenAlpha ベース虹#TweenAlpha ~カード05ベース ベースケーキ=OnCake ベース皿=OnDish ベースクローバー=OnClover ベースフラワー=OnFlower ベース絵画=OnPicture ベース風船=OnBalloon ベース箱A=OnBoxA ベース箱B=OnBoxB",
				"背景/小さい時ベース: ~小さい時花カード取る前 ~小さい時花カード取った後 ~小さい時カード05取得後 ~小さい時虹かかり 小さい背景花=OnSFlower 小さい背景テーブル=OnSTable",
				"背景/ケーキ: ケーキピック取る前=Room03_01.OnCakeUp -ケーキマネージャ#CakeChange ~ケーキ並び替え後=Room03_02.OnCakeBottom ~ケーキ黒 ~ケーキ並び替え後黒 ケーキテーブル=OnTable",
				"背景/お皿01: ~皿グラス 皿奥=Room03_03.OnDish 皿ポット=OnPot",
				"背景/テーブル: ~テーブルコップ取った後 ~黒テーブル ~テーブルコップ取った後黒 テーブルカップへ=Room03_03.OnBackTableGlass テーブル上=Room03_04.OnTable",
				"背景/箱A: 箱A蓋=Room03_03.OnBoxA !~箱A開=Room03_03.OnBottle ~箱Aアイテム取った後 -箱A正解後開け -箱Aエフェクト*",
				"背景/箱B: 箱B蓋=Room03_05.OnUpBoxB ~箱B開 !~箱Bボタン押=Room03_05.OnBoxBSwitch -箱Bエフェクト*",
				"背景/クローバー: クローバー草=Room03_02.OnClover",
				"背景/絵画: ~絵画マーク -絵画2回入力後 絵画マネージャ#ArtTenkey 絵画アニメ* 絵画下=Room03_04.OnDrawer",
				"背景/土: !~土掘った後=Room03_04.OnGrandCardAfter ~カード04取った後=Room03_04.OnCard04",
				"背景/小さい時テーブル: ~小さい時クッキー=Room03_03.OnCookie 小さい時赤テーブルへ=OnSRedTable 小さい時青テーブルへ=OnSBlueTable",
				"背景/小さい時虹01: ~小さい時カード05取得後虹 -虹かかり=Room03_05.OnRainbow",
				"背景/小さい時花: -小さい時雨 !~小さい時芽伸び=Room03_05.OnBud 小さい時花扉=Room03_03.OnSFlowerDoor",
				"背景/ポット: ",
				"背景/フラワー: ~花咲いた後 !~カード02#TweenAlpha=Room03_02.OnCard02 !~小さな鍵=Room03_02.OnSmallKey -雨 ~芽伸び*",
				"背景/風船: 青色風船=Room03_01.OnBlueBallon 赤色風船=Room03_01.OnRedBalloon 黄色風船=Room03_01.OnYellowBalloon 桃色風船=Room03_01.OnPinkBalloon 緑色風船=Room03_01.OnGreenBalloon ~虫眼鏡取った後=Room03_02.OnMagicGlass",
				"背景/小さい時赤テーブル: ",
				"背景/小さい時青テーブル: ",
				"背景/ケーキピック: ~ケーキピック取得後=Room03_01.OnCakePic",
				"背景/ケーキボタン: ~ケーキボタン押した後 -ケーキボタン=Room03_02.OnCakeBtn -ケーキエフェクト*",
				"背景/クローバーアップ: クローバー葉=Room03_02.OnUpClover",
				"背景/小さい時ドア: 小さい時ドア扉=Room03_03.OnSDoorup -小さい時ドア 小さい時ドア/~スコップ取った後=Room03_03.OnScop 小さい時ドア/~カード03=Room03_03.OnCard03 -小さい時ドアエフェクト*",
				"背景/お皿02: ~皿02透明グラス使用=Room03_03.OnUpDish",
				"背景/テーブルカップ: ~透明カップ取得後=Room03_03.OnTableGlass ~テーブルカップ黒 ~黒透明カップ取得後",
				"背景/箱Aボタン: 箱Aマネージャ#TenkeyFlag",
				"背景/絵画引き出し: 引き出し=Room03_04.OnUpDrawer -引き出し開け 引き出し開け/~タオル取った後=Room03_04.OnTowel -引き出しエフェクト*",
				"背景/テーブルアップ: テーブルアップ黒#TweenAlpha=Room03_04.OnUpTable",
				"背景/扉: 扉本体=OnClearDoor -クリアドア=OnOpenClearDoor -クリアドアエフェクト*",
				"背景/小さい時虹02: ~小さい時カード05=Room03_05.OnCard05",
				"背景/箱Bボタン: 箱Bマネージャ#TenkeyFlag",
			},
			new[] {
				"アイテムピック: ",
				"アイテム虫眼鏡: ",
				"アイテムクローバー01: クローバー01=Room03_02.OnItemClover",
				"アイテムクローバー02: ",
				"アイテム鍵: ",
				"アイテムグラス01: グラス01=Room03_03.OnitemGlass",
				"アイテムグラス02: ",
				"アイテムスコップ: ",
				"アイテムボトル02: ボトル=OnUpDrink",
				"アイテムクッキー: クッキー=OnUpCookie",
				"アイテムタオル: ",
				"アイテムクリア鍵03: ",
			});
			Parts(room, typeof(Room03_01), typeof(Room03_02), typeof(Room03_03), typeof(Room03_04), typeof(Room03_05));
		}
	
		/// <summary>Stage 04: Room04 and its five puzzles.</summary>
		private static void Stage04()
		{
			Room04 room = Stage<Room04>(
			new[] {
				"背景/ベース: ~ツタ取った後01ベース ~ナイフベース ~ツタ取った後02ベース=Room04_03.OnWire ~時計正解後ベース ~うさぎボトル01 ~うさぎボトル02 ベーストランペット=OnTrumpet ベース時計ベンチ=OnClockBench ベーステーブル=OnTable ベース棚=OnShelf ベースプレート=OnPlate ベース池=OnPond",
				"背景/小さい時ベース: 小さい背景ベンチ=OnSBench 小さい背景インク=OnSInk 小さい背景棚=OnSShelf 小さい背景ドア=OnSDoor",
				"背景/テーブル: ~ナイフ取った後=Room04_01.Onknife テーブル本=Room04_02.OnBook",
				"背景/時計ベンチ: ~時計正解後ベンチ ~釘取った後ベンチ 時計=Room04_03.OnClock ベンチ帽子=Room04_04.OnBench",
				"背景/時計ボタン: -時計正解後タップ=Room04_03.OnClockSide -時計針前 -時計針正解後 時計マネージャ#Room04Clock",
				"背景/トランペット: ~トランペット正解後うさぎ ~ボトル取った後=Room04_04.OnBottle トランペット本体=Room04_04.OnTrumpet",
				"背景/帽子: ~帽子釘左=Room04_04.OnLeftNail ~帽子釘右=Room04_04.OnRightNail -帽子裏=Room04_04.OnUpHat 帽子本体=Room04_04.OnHat",
				"背景/小さい時引き出し: 引き出しマネージャ#Room04Drawer -入力正解後 入力正解後/~カード05取得後=Room04_05.OnCard05 入力正解後/クッキー取得後=Room04_05.OnCookie -引き出し開け -小さい時引き出し開けタップ=Room04_05.OnUpDrawer -引き出しエフェクト* 引き出しメモ=Room04_05.OnMemo",
				"背景/小さい時ベンチ: ベンチ引き出し=Room04_05.OnDrawer",
				"背景/棚: ~ツタ取った後=Room04_01.OnWire ~ステッキ取った後=Room04_01.OnStick ~ホック取った後=Room04_01.OnHook ~カード01取った後=Room04_01.OnCard01",
				"背景/プレート: ~プレート正解後 ~カード02=Room04_02.OnCard02 -プレート正解後当たり -プレートエフェクト* プレートマネージャ#PlateInput",
				"背景/池: ~釣り竿01 ~懐中時計取った後 -釣り竿02*=Room04_03.OnFishRod 池水=Room04_03.OnPond",
				"背景/小さい時インク: ~ペン取得後=Room04_04.OnPen -桃色ドア 桃色ドア/~カード04取得後=Room04_04.OnCard04 インク扉=Room04_04.OnPinkDoor インク壺=Room04_05.OnInk",
				"背景/小さい時棚: ~小さい時メモ取った後=Room04_05.OnItemMemo",
				"背景/小さい時ドア: 小さい時ドア扉=OnClearDoor -小さい時ドア開け=OnClearDoorOpen -クリアドアエフェクト*",
				"背景/本: 本表紙=Room04_02.OnUpBook -本開き",
				"背景/時計横: 時計横扉=Room04_03.OnUPClockSide -時計横開け 時計横開け/~バール取った後=Room04_03.OnBar 時計横開け/~カード03取った後=Room04_03.OnCard03 -時計横エフェクト*",
				"背景/トランペットボタン: -トランペット正解後当たり トランペットマネージャ#TenkeyFlag",
				"背景/帽子アップ: ",
				"背景/小さい時メモ: ",
			},
			new[] {
				"アイテムナイフ: ",
				"アイテムホック: ",
				"アイテムスティック: ",
				"アイテム懐中時計アップ: ",
				"アイテムワイヤー: ワイヤー=Room04_03.OnWireUp",
				"アイテム釣竿: ",
				"アイテムバール: ",
				"アイテム懐中時計: 懐中時計=Room04_03.OnUpClock",
				"アイテムペン01: ",
				"アイテムボトル02: ボトル=OnUpDrink",
				"アイテムペン02: ペン02=Room04_05.OnUpItemPen",
				"アイテムメモ01: メモ01=Room04_05.OnUpItemMemo",
				"アイテムメモ02: ",
				"アイテムクッキー: クッキー=OnUpCookie",
				"アイテムクリア鍵04: ",
				"アイテムステッキホック: ステッキホック=Room04_03.OnStickHookUp",
			});
			Parts(room, typeof(Room04_01), typeof(Room04_02), typeof(Room04_03), typeof(Room04_04), typeof(Room04_05));
		}
	
		/// <summary>Stage 05: Room05 and its five puzzles.</summary>
		private static void Stage05()
		{
			Room05 room = Stage<Room05>(
			new[] {
				"背景/ベース: ~ゲート02 ~チェスベース -ゲート01 ~スペードベース ~バラベース ~カーテン開ベース ~玉座移動後ベース ~南京錠解除後 ~ボトル取得後ベース ベース左側01=OnLeft01 ベース左側02=OnLeft02 ベース右側01=OnRight01 ベース右側02=OnRight02 ベース玉座=OnChair",
				"背景/大きい時ベース: ~大きい時バラベース ~大きい時玉座移動 ~大きい時ボトルベース 大きい時ベース玉座=OnBChair 大きい時ベースボトル=Room05_05.OnDoorTop",
				"背景/玉座: -玉座奥ドア開け=OnClearDoorOpen !~玉座アイテムハート取得後=Room05_05.OnItemHeart !~玉座奥ドア=OnClearDoor ~玉座下鍵外れ=Room05_05.OnUnderChair -クリアドアエフェクト* 玉座黒箱=Room05_02.OnCenterBlackBox 玉座赤箱=Room05_02.OnCenterRedBox",
				"背景/左側02: ~チェス後 ~カード01後 ~カード869後=Room05_02.OnLeftDirtCard ~左側02椅子移動後 左側02チェス=Room05_01.OnChess 左側02ろうそく=OnLeftCandle 左側02黒箱=Room05_02.OnLeftBlackBox",
				"背景/右側02: ~カーテン右側02=Room05_03.OnCurtain ~トランプ右側02後 -カーテンエフェクト* !~玉座右側02 ~王冠右側02=Room05_05.OnCrown 右側02トランプ=Room05_03.OnTrump 右側02バケツ=Room05_03.OnBucket 右側02ろうそく=OnRightCandle 右側02赤箱=Room05_02.OnRightRedBox",
				"背景/左側01: ~ゲート開き左側 ~ペイント左側01 左側01フラミンゴ=Room05_01.OnFramingoBtn 左側01バラ=Room05_03.OnLeftPlant",
				"背景/カーテン: ~カード03取得後=Room05_03.OnCard03 -~カーテンめくり カーテンめくり/~クッキー取得後=Room05_05.OnCookie カーテン裾=Room05_05.OnCurtainUnder カーテン箱=Room05_04.OnCurtainBox",
				"背景/右側01: ~ゲート開け右側01 ~カード869右01=Room05_02.OnRightDirtCard ~トランプ兵パーツ ~カーテン右側01 ~玉座右側01 トランプ兵=Room05_02.OnRightTrumpman",
				"背景/ろうそく左: ",
				"背景/ろうそく右: ",
				"背景/大きい時玉座: !~大きい時ハートアイテム=Room05_05.OnItemHeart ~大きい時玉座移動02=Room05_05.OnBChair 大きい時玉座アニメ*",
				"背景/フラミンゴボタン: -フラミンゴ01 -フラミンゴ02 -フラミンゴ終了時 フラミンゴ01マネージャ#FramingoInput フラミンゴアニメ*",
				"背景/チェス: ~ピンクキング=Room05_01.OnPinkKing !カード01#TweenAlpha=Room05_01.OnCard01 -ピンク煙",
				"背景/黒箱: -黒箱開け 黒箱開け/~アイテムスペード=Room05_02.OnItemSpade !黒箱開けタップ=Room05_02.OnBlackBoxAfter -黒箱エフェクト* ~木槌ハートセット=Room05_05.OnBlackBoxHeartSet -木槌叩き -木槌ハート叩き 木槌=Room05_05.OnMallet 黒箱マネージャ#BlackBoxInput",
				"背景/赤箱: 赤箱蓋=Room05_02.OnRedBoxAfter -赤箱開け 赤箱開け/~筆取得後=Room05_02.OnBlush 赤箱開け/~カード02取得後=Room05_02.OnCard02 -赤箱エフェクト*",
				"背景/バケツ: バケツ中=Room05_03.OnBucketUp",
				"背景/バラ: ~バラ塗った後=Room05_03.OnWhiteRose !赤色ペンキ=Room05_03.OnPaint",
				"背景/ペンキ: ",
				"背景/トランプ: -トランプ正解後 トランプマネージャ#TrumpInput",
				"背景/箱04: -カーテン箱開け カーテン箱開け/~カード4枚目取った後=Room05_04.OnCard04 -カーテン箱タップ=Room05_04.OnCurtainBoxOpen -カーテン箱エフェクト* カーテン箱マネージャ#CurtainBoxInput:13",
				"背景/玉座下: ~玉座下鎖取った後 玉座下南京錠=Room05_05.OnKey",
				"背景/大きい時ボトル: ~大きい時ボトルアイテム=Room05_05.OnBottle ~大きい時ボトル玉座",
				"背景/王冠: ~薄いハート使用時 !カード05#TweenAlpha=Room05_05.OnCard05 -分厚いハート使用時 王冠本体=Room05_05.OnUpCrown",
				"背景/南京錠: 南京錠マネージャ#KeyInput",
			},
			new[] {
				"アイテムカード01: ",
				"アイテムカード02: ",
				"アイテムスペード: ",
				"アイテム筆01: ",
				"アイテム筆02: ",
				"アイテムハート01: ",
				"アイテムハート02: ",
				"アイテムボトル02: ボトル=OnUpDrink",
				"アイテムクッキー: クッキー=OnUpCookie",
				"アイテムクリア鍵05: ",
				"アイテムカード03: カード01=Room05_02.OnUpCard01=Room05_02.ReleaseUpCard01 ターゲット カード02=Room05_02.OnUpCard02=Room05_02.ReleaseUpCard02 カード03=Room05_02.OnUpCard03=Room05_02.ReleaseUpCard03",
			});
			Parts(room, typeof(Room05_01), typeof(Room05_02), typeof(Room05_03), typeof(Room05_04), typeof(Room05_05));
			// The area that the card halves are dragged in: its top, left, bottom and right.
			GameObject target = World.Find("ターゲット");
			foreach (Vector3 side in new[] { new Vector3(0f, 2f), new Vector3(-2f, 0f), new Vector3(0f, -2f), new Vector3(2f, 0f) })
				Obj("ターゲット端", target).transform.localPosition = side;
		}
	}
}
