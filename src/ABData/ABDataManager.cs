/*
 * Loads sprites from asset bundles and passes each one to an ABDataToSprite component under this
 * object. Init collects those components sorted by GameObject name and starts IInit. IInit points
 * AssetBundleManager at the platform folder under StreamingAssets and waits for it to initialize.
 * ILoadAsset then asks the serialized AssetBundleData for each sprite name's bundle tag, loads
 * FileName from that bundle as a Sprite and hands it to Set. Callers can yield on the returned
 * Coroutine.
 */
using AssetBundles;
using GameExtention;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ABData
{
    /// <summary>
    /// ひとまずあんちょこなクラスを作ってみた
    /// </summary>
    public class ABDataManager : Singleton<ABDataManager>
    {
        // 配置してなかったらStreamingAssetsを探して
        [SerializeField]
        private AssetBundleData data;

        // ここにアルファベット順のデータを入れておくようにする
        private List<ABDataToSprite> sprites = new List<ABDataToSprite>();

        /// <summary>
        /// エディター用の画像パス
        /// </summary>
        private static string EDITOR_PATH = @"Assets/GameScene/AssetBundleData/Editor/Img/";

        /// <summary>
        /// 初期化する
        /// </summary>
        public Coroutine Init()
        {
            // スプライトを持ったやつアタッチしてくる
            var addsprite = base.gameObject.GetComponentsInChildren<ABDataToSprite>();
            // 思っても無いとこらにアタッチされる可能性があるから整理してあげる
            var orders = addsprite.OrderBy(temp => temp.name).ToList();
            orders.ForEach(temp =>
            {
                this.sprites.Add(temp);
            });
            return StartCoroutine(IInit());
        }

        private IEnumerator IInit()
        {
            var assetbundlemanager = string.Empty;
            // 本番場合
            assetbundlemanager = PublicMethod.StringBuild(@"/Assets/StreamingAssets/AssetBundles/", Utility.GetPlatformName(), "/");
            // どのディレクトリを見に行くか
            AssetBundleManager.SetSourceAssetBundleDirectory(assetbundlemanager);
            var request = AssetBundleManager.Initialize();
            yield return request;

            // 本番バージョン
            if (request != null && !request.Update())
            {
                yield return StartCoroutine(ILoadAsset());
            }

            yield return null;
        }

        /// <summary>
        /// ABDataのデータを格納
        /// </summary>
        /// <returns></returns>
        private IEnumerator ILoadAsset()
        {
            for (int i = 0; i < this.sprites.Count; i++)
            {
                // ABのTag名を取り出す
                var abtag = data.GetAssetBundleTag(sprites[i].SpriteName);
                Debug.Log(@"abtag--------->" + abtag);

                // abtag:AssetBundleNameのタグ名で読み込む
                var request = AssetBundleManager.LoadAssetAsync(abtag, sprites[i].FileName, typeof(Sprite));
                // A null request ends the whole loop with yield break, so every later entry keeps
                // its current sprite.
                if (request == null)
                {
                    Debug.LogError(@"アセットバンドルタグ[" + abtag + "]/ファイル名[" + sprites[i].FileName + "]が読み込めませんでした！");
                    yield break;
                }
                yield return StartCoroutine(request);

                var sprite = request.GetAsset<Sprite>();
                sprites[i].Set(sprite);
            }

            yield return null;
        }
    }
}
