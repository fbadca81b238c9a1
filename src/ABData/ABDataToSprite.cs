/*
 * Names one sprite to fetch from an asset bundle and shows the loaded result on its
 * SpriteRenderer; ABDataManager reads SpriteName and FileName and calls Set.
 */
using EscapeSystem;
using GameExtention;
using UnityEngine;

namespace ABData
{
    // あんちょこデータに保持したスプライトを静的データに入れるためのスクリプト
    public class ABDataToSprite : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer renderer;
        [SerializeField]
        private string parentpath;
        [SerializeField]
        private string spritename;

        /// <summary>
        /// ABのパス名
        /// </summary>
        public string ParentPath
        {
            get { return this.parentpath; }
        }

        /// <summary>
        /// スプライト名 未設定ならDummy
        /// </summary>
        public string SpriteName
        {
            get { return !string.IsNullOrEmpty(spritename) ? spritename : "Dummy"; }       
        }

        /// <summary>
        /// Fileの名前はスプライト名+.pngで作る
        /// </summary>
        public string FileName
        {
            // Built from SpriteName, so spritename "Door" gives "Door.png" and an empty one gives
            // "Dummy.png".
            get { return PublicMethod.StringBuild(SpriteName, ".png"); }
        }

        public void Set(Sprite sprite)
        {
            // With no renderer assigned, the loaded sprite is dropped.
            if (renderer != null)
            {
                renderer.sprite = sprite;
            }
        }
    }
}
