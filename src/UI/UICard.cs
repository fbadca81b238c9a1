/*
 * Shows which cards the player has collected, with one UI2DSprite per card tinted white when owned
 * and gray when not. The state is saved in SaveDataUtility under keys card00, card01 and so on.
 * The tint itself is the in-memory state, which the indexer and IsFlush read back.
 */
using EscapeSystem;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// カードの管理をする
    /// </summary>
    public class UICard : MonoBehaviour, IUIObject
    {
        [SerializeField]
        private List<UI2DSprite> selfs;

        public bool this[int index]
        {
            get { return selfs[index].color == Color.white; }
            set
            {
                selfs[index].color = (!value) ? Color.gray : Color.white;
                // The index is formatted to two digits, so 5 becomes card05, matching the keys
                // that Init and SaveDataInit use.
                var key = PublicMethod.StringBuild("card", index.ToString("d2"));
                SaveDataUtility.SetBool(key, value);
            }
        }

        /// <summary>
        /// カード全完成
        /// </summary>
        public bool IsFlush
        {
            get
            {
                var flg = true;

                // Stops at the first gray card; with an empty list the result is true.
                for (int i = 0; i < selfs.Count; i++)
                {
                    flg &= (selfs[i].color == Color.white);
                    if (!flg)
                    {
                        break;
                    }
                }
                return flg;
            }
        }

        /// <summary>
        /// 生成時呼び出される メソッド
        /// </summary>
        /// <param name="_manager"></param>
        public void Init(BaseGameManager _manager)
        {
            for (int i = 0; i < selfs.Count; i++)
            {
                var data = PublicMethod.StringBuild("card", i.ToString("d2"));
                var isget = SaveDataUtility.GetBool(data, false);
                selfs[i].color = (!isget) ? Color.gray : Color.white;
            }
        }

        /// <summary>
        /// リセット
        /// </summary>
        /// <param name="initscene"></param>
        public void SaveDataInit(string initscene)
        {
            // Resets each save key to false as well as the tint, so the next Init also shows every
            // card gray.
            for (int i = 0; i < selfs.Count; i++)
            {
                var data = PublicMethod.StringBuild("card", i.ToString("d2"));
                SaveDataUtility.SetBool(data, false);
                selfs[i].color = Color.gray;
            }
        }
    }
}
