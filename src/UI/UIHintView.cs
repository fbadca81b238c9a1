/*
 * Scrollable hint panel whose text comes from a HintTextDL lookup. Init records the scene id,
 * hides the panel and the editor button, and passes the scene id and text paths to the downloader.
 * TextUpdate then fetches the text for a key and assigns it through Text, which resizes the label
 * and positions it in the scroll view. When dlflag is OFF, Init and TextUpdate return at once and
 * nothing is loaded or shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;

namespace UI
{
    public class UIHintView : MonoBehaviour
    {
        private enum DLFlag
        {
            ON,
            OFF,
        }

        public bool IsActive
        {
            get
            {
                return body.activeSelf;
            }
            set
            {
                body.SetActive(value);
                // The label is switched together with body, so it follows the panel's visibility.
                textlabel.gameObject.SetActive(value);
            }
        }

        public bool IsEditorButton
        {
            get
            {
                return editor_button.isEnabled;
            }
            set
            {
                editor_button.isEnabled = value;
            }
        }
        public string Text
        {
            get
            {
                return textlabel.text;
            }
            set
            {
                textlabel.text = value;
                // ResizeHeight lets the label grow vertically to fit the new text, and
                // ResizeCollider matches its collider to that height before the height is compared
                // below.
                textlabel.overflowMethod = UILabel.Overflow.ResizeHeight;
                textlabel.ResizeCollider();
                //ScrollViewのサイズよりLabelのサイズが小さかったらテキストがScrollViewの中央になるように調整
                if (scrollview.panel.GetViewSize().y > textlabel.height)
                {   
                    // Example: a view 400 high and a label 250 high take this branch and the label
                    // is centered; a label 600 high goes to the else branch, which pins content to
                    // the top so reading starts at the first line.
                    center.enabled = true;
                    scrollview.contentPivot = UIWidget.Pivot.Center;
                    scrollview.ResetPosition();
                    center.Recenter();
                }
                else
                {
                    center.enabled = false;
                    scrollview.contentPivot = UIWidget.Pivot.Top;
                    scrollview.ResetPosition();
                }
            }
        }
        public string InfoLabel
        {
            get
            {
                // Returns "None" when no info label is assigned, and in that case the setter does
                // nothing.
                return infolabel != null ? infolabel.text : "None";
            }
            set
            {
                if(infolabel != null)
                {
                    infolabel.text = value;
                }
            }
        }

        [SerializeField]
        private DLFlag dlflag;

        [SerializeField]
        private UIButton editor_button;
        [SerializeField]
        private GameObject body;
        [SerializeField]
        private UIScrollView scrollview;
        [SerializeField]
        private UIScrollBar scrollbar;
        [SerializeField]
        private UICenterOnChild center;
        [SerializeField]
        private UILabel textlabel;
        [SerializeField]
        private UILabel infolabel;
        [SerializeField]
        private HintTextDL hinttextdl;

        protected int stageid;
        protected Dictionary<string, string> datas = new Dictionary<string, string>();

        public void Init(params string[] paths)
        {
            if(dlflag == DLFlag.OFF)
            {
                return;
            }

            stageid = SceneMerge.GetActiveSceneID();

            if (IsActive)
            {
                IsActive = false;
            }

            editor_button.gameObject.SetActive(false);

            // paths.ToArray hands on a copy of the params array.
            hinttextdl.Init(SceneMerge.GetActiveSceneID(), paths.ToArray());
        }
        
        public void TextUpdate(string key)
        {
            if (dlflag == DLFlag.OFF)
            {
                return;
            }

            Debug.Log("key-------------->" + key);
            Text = hinttextdl.GetData(key);
        }
    }
}
