/*
 * A hint viewer with two levels: an icon list and a scrollable set of pages for the chosen icon.
 * Init groups the children of each pageobj child into one page list. OnIcon moves the chosen group
 * under the scroll view's content and centers on its first page, and the arrow handlers step
 * through the group with clamping. The first OnClose puts the pages back and shows the icons
 * again; a second OnClose hides the hint and restores the menu buttons and rectangle ad.
 */
using EscapeSystem;
using GameExtention;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// ヒント
    /// </summary>
    public class UIHint : MonoBehaviour, IUIObject
    {
        [SerializeField]
        private GameObject hintobj;
        [SerializeField]
        private GameObject iconobj;
        [SerializeField]
        private Transform pageobj;
        [SerializeField]
        private UIScrollView scrollview;
        [SerializeField]
        private List<GameObject> scrollarrows;

        private UICenterOnChild center;
        private Transform pageparent;
        private UIMenu menu;
        /// <summary>
        /// Holds one list per non-empty child of pageobj; contentindex picks a list and pageindex
        /// picks a page in it.
        /// </summary>
        private List<List<Transform>> pages = new List<List<Transform>>();
        private int contentindex;
        private int pageindex;

        public void Init(BaseGameManager _manager)
        {
            this.menu = _manager.GetUIManager.GetMenu;
            this.center = this.scrollview.GetComponent<UICenterOnChild>();

            var list = this.pageobj.GetAllChildren<Transform>(true);
            // 二重Foraechで押したら同じNumberのページリストにいきたい
            for (int i = 0; i < list.Count; i++)
            {
                var page = list[i].GetAllChildren<Transform>(true);

                // 空採用しない
                if (page != null && page.Count > 0)
                {
                    this.pages.Add(page);
                }
            }
        }

        /// <summary>
        /// ?Mark押したら始まる
        /// </summary>
        public void HintShow()
        {
            // 戻るボタン
            this.menu.GetButton.back.SetActive(false, false);
            // ホームボタン
            this.menu.GetButton.home.SetActive(false, false);
            // ヒントボタン
            this.menu.GetButton.hint.SetActive(false, false);
            // お行くボタン
            this.menu.GetButton.stageselect.SetActive(false, false);
            this.hintobj.SetActive(true);
        }

        /// <summary>
        /// ストーリーアイコンが押されたら
        /// アイコンとページ送りを削除して
        /// ページを入れ替えてあげる
        /// </summary>
        public void OnIcon(string objname)
        {
            this.pageindex = 0;
            this.iconobj.SetActive(false);
            this.scrollview.gameObject.SetActive(true);
            this.contentindex = -1;
            int.TryParse(objname, out contentindex);

            if (this.contentindex == -1)
            {
                return;
            }

            // The first page's parent is remembered so ScrollHintClose can put every page of this
            // group back there.
            this.pageparent = this.pages[this.contentindex][0].parent;
            var scrollcontent = this.scrollview.transform.GetChild(0);
            for (int i = 0; i < this.pages[this.contentindex].Count; i++)
            {
                // Pages are moved under the scroll view's first child so they scroll and center
                // inside the view.
                this.pages[this.contentindex][i].parent = scrollcontent;
            }

            this.center.CenterOn(this.pages[this.contentindex][0]);

            // The right arrow turns on only when the group has more than one page; the left one
            // starts hidden because pageindex is 0.
            if (this.pages[this.contentindex].Count > 1)
            {
                this.scrollarrows[0].SetActive(false);
                this.scrollarrows[1].SetActive(true);
            }
        }

        /// <summary>
        /// 左に行く
        /// </summary>
        public void OnArrowLeft()
        {
            ArrowAction(true);
        }

        /// <summary>
        /// 右に行く
        /// </summary>
        public void OnArrowRight()
        {
            ArrowAction(false);
        }

        /// <summary>
        /// 値制限かけてめくらせる
        /// </summary>
        /// <param name="isleft"></param>
        private void ArrowAction(bool isleft)
        {
            // 最大値
            var max = this.pages[this.contentindex].Count - 1;

            if (isleft)
            {
                // Clamped to 0..max. For example, with 3 pages max is 2, so Right from page 2
                // stays at 2 and only the left arrow remains shown.
                this.pageindex = (this.pageindex > 0) ? this.pageindex - 1 : 0;
            }
            else
            {
                this.pageindex = (this.pageindex < max) ? this.pageindex + 1 : max;
            }

            this.center.CenterOn(this.pages[this.contentindex][this.pageindex]);

            // 0より大きければ表示
            this.scrollarrows[0].SetActive((pageindex > 0) ? true : false);
            // Maxより小さければ表示
            this.scrollarrows[1].SetActive((pageindex < max) ? true : false);
        }

        /// <summary>
        /// ヒント全閉じ
        /// </summary>
        private void HindHide()
        {
            // Brings back the menu buttons that HintShow hid, and shows the rectangle ad if an
            // AdManager exists.
            this.hintobj.SetActive(false);
            // 戻るボタン
            this.menu.GetButton.back.SetActive(false, true);
            // ホームボタン
            this.menu.GetButton.home.SetActive(false, true);
            // ヒントボタン
            this.menu.GetButton.hint.SetActive(false, true);
            // お行くボタン
            this.menu.GetButton.stageselect.SetActive(false, true);

            // 広告表示
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleShow("レクタングル");
            }
        }

        /// <summary>
        /// Iconに戻る
        /// </summary>
        private void ScrollHintClose()
        {
            // Both arrows are hidden so the next OnIcon starts from a clean state.
            this.scrollarrows.ForEach(scrollarrow => 
            {
                scrollarrow.SetActive(false);
            });

            // Relies on the contentindex and pageparent set by the last OnIcon.
            for(int i = 0; i < this.pages[this.contentindex].Count; i++)
            {
                this.pages[this.contentindex][i].parent = this.pageparent;
            }

            this.scrollview.gameObject.SetActive(false);
            this.iconobj.SetActive(true);
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        public void OnClose()
        {
            // An open scroll view means a group is being read, so the first close goes back to the
            // icons and the next one leaves the hint.
            if (this.scrollview.gameObject.activeSelf)
            {
                this.ScrollHintClose();
            }
            else
            {
                this.HindHide();
            }
        }
    }
}
