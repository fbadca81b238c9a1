/*
 * Bottom toolbar holding left and right arrows, a close button, a background close button and a
 * joystick. Init hides the bar, initialises the joystick, hides the close button and gathers every
 * child Collider2D, so IsCollActive can switch input for all of them at once. IsArrowActive shows
 * or hides the arrows picked by an ArrowType flag mask, and AnchorHeight moves the bar by editing
 * the vertical pixel offset of its UIAnchor.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameExtention;

namespace UI
{
    public class UIBottombar : BaseObject
    {
        [Flags]
        public enum ArrowType
        {
            Left = 1 << 0,
            Right = 1 << 1,
            /// <summary>
            /// Both bits are set (value 3), so passing All to IsArrowActive changes both arrows.
            /// </summary>
            All = Left | Right,
        }

        [SerializeField]
        private ArrowObj left;
        [SerializeField]
        private ArrowObj right;
        [SerializeField]
        private ButtonObj upclose;
        [SerializeField]
        private ButtonObj bgupclose;
        [SerializeField]
        private UIJoyStick joystick;

        private UIAnchor anchor;
        private List<Collider2D> colls = new List<Collider2D>();

        public ArrowObj LeftArrow { get { return left; } }
        public ArrowObj RightArrow { get { return right; } }
        public ButtonObj UpClose { get { return upclose; } }
        public ButtonObj BgUpClose { get { return bgupclose; } }
        public UIJoyStick JoyStick { get { return joystick; } }

        public float AnchorHeight
        {
            get
            {
                if(anchor == null)
                {
                    // The anchor is fetched on the first use of either accessor and reused after
                    // that.
                    anchor = CacheGameObject.GetComponent<UIAnchor>();
                }

                return anchor.pixelOffset.y;
            }
            set
            {
                if (anchor == null)
                {
                    anchor = CacheGameObject.GetComponent<UIAnchor>();
                }
                
                Vector2 pixel = anchor.pixelOffset;

                pixel.y = value;

                anchor.pixelOffset = pixel;
                // Setting runOnlyOnce and then calling AnchorUpdate applies the new offset once,
                // right away.
                anchor.runOnlyOnce = true;
                anchor.AnchorUpdate();
            }
        }

        [System.Serializable]
        public class ArrowObj
        {
            public delegate void ArrowEvent(string bgtag);

            [SerializeField]
            private UIBasicSprite _arrow;

            private ArrowEvent _arrow_event;

            public Transform CachedTransform { get { return _arrow.cachedTransform; } }

            public void Init()
            {
            }

            public void SetEvent(ArrowEvent callback)
            {
                // A null callback is ignored, so this method cannot clear an arrow's existing
                // handler.
                if(callback != null)
                {
                    _arrow_event = callback;
                }
            }

            public void EventExecute(string bgtag)
            {
                if(_arrow_event != null)
                {
                    _arrow_event(bgtag);
                }
            }

            public void SetActive(bool iscolor, bool value)
            {
                MyExtention.SetActive(_arrow, iscolor, value);
            }
        }

        public void Init()
        {
            if(IsActive)
            {
                IsActive = false;
            }

            JoyStick.Init();
            UpClose.SetActive(false, false);

            // colls is never cleared, so a second Init adds the same colliders again; IsCollActive
            // still gives them all one state.
            List<Collider2D> allchains = CacheTransform.GetAllChildren<Collider2D>();
            allchains.ForEach(delegate (Collider2D child)
            {
                colls.Add(child);
            });
        }
        //表示非表示
        public void IsArrowActive(ArrowType type, bool isactive)
        {
            if (type.HasFlag(ArrowType.Left))
            {
                left.SetActive(false, isactive);
            }

            if (type.HasFlag(ArrowType.Right))
            {
                right.SetActive(false, isactive);
            }
        }
        //ヒベント有効無効
        public void IsCollActive(bool IsActive)
        {
            for(int i = 0; i < colls.Count; i++)
            {
                // Disabling the colliders stops the bar's children from receiving taps without
                // hiding them.
                colls[i].enabled = IsActive;
            }
        }
    }
}
