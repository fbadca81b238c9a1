/*
 * Pause menu opened from the toolbar. Init stores the game manager, hides the body, copies the
 * stage number label, and prepares the hint text view and the hint web view. OnMenu and OnBack
 * show and hide the body, switching the background and upper screen collider flags, the camera's
 * menu mode and which ads are shown. The other On handlers play a click sound and fire the
 * callbacks that UIManager installs through the Set*Event methods, while OnHint and OnHintClose
 * open and close the hint display.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameExtention;
using System.Linq;

namespace UI
{
    public class UIMenu : MonoBehaviour, IUIObject
    {
        public bool IsActive
        {
            get
            {
                // body may be unassigned; then the menu reports inactive and the setter does
                // nothing.
                return body != null && body.activeSelf;
            }
            set
            {
                if(body != null)
                {
                    body.SetActive(value);
                }
            }
        }
        public Button GetButton
        {
            get
            {
                return button;
            }
        }

        /// <summary>
        /// Set only by OnAnswer and reset by Init.
        /// </summary>
        public bool IsAnswewr { get; private set; }

        [Serializable]
        public class Button
        {
            public ButtonObj home;
            public ButtonObj stageselect;
            public ButtonObj back;
            public ButtonObj hint;
            public ButtonObj answer;
            public ButtonObj mail;
        }

        [SerializeField]
        private GameObject body;
        [SerializeField]
        private Button button;
        [SerializeField]
        private UILabel hintlabel;
        [SerializeField]
        private UILabel infolabel;
        [SerializeField]
        private UILabel stagenumber_label;
        [SerializeField]
        private UIHintView hintview;
        [SerializeField]
        private NGUIWebview hintwebview;
        [SerializeField]
        private List<string> dltextpaths;
        [SerializeField]
        private GameObject hintclose;

        private int stageid = 1;

        private BaseGameManager manager;
        /// <summary>
        /// Shared by OnHome and OnSelect and never cleared in this class, so after one of them
        /// runs, both ignore further taps.
        /// </summary>
        private bool istap;
        private string hinttag;
        private string answertag;
        private bool istextwindow;
        
        private UIHint uihint;

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;

            if (IsActive)
            {
                IsActive = false;
            }

            if(stagenumber_label != null)
            {
                // The stage number text is taken from the toolbar's top bar rather than built
                // here.
                stagenumber_label.text = manager.GetUIManager.ToolBar.Topbar.StageNumberLabel;
            }

            IsAnswewr = false;
            stageid = SceneMerge.GetActiveSceneID();

            hinttag = PublicMethod.StringBuild("hint");
            answertag = PublicMethod.StringBuild("answer");

            if (hintview != null)
            {
                hintview.Init(dltextpaths.ToArray());
            }
            
            if (hintwebview != null)
            {
                // Key/value pairs handed to the web view before its Init: platform, stage id,
                // whether ads are on, and an answer switch.
                hintwebview.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData("os", "android")));

                hintwebview.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData("stage", SceneMerge.GetActiveSceneID())));

                hintwebview.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData("adenable", AdManager.IsAd ? "adon" : "adoff")));

                hintwebview.getdatas.Add(new NGUIWebview.GetDataObj(new ActTransmission.GetData("answer", "on")));

                hintwebview.Init();
            }

            // Found with inactive objects included; OnHint calls HintShow on it without a null
            // check, so a UIHint must exist below the menu.
            uihint = transform.GetComponentInChildren<UIHint>(true);
        }

        public void TextUpDate()
        {
        }

        public void OnMenu()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive) { return; }

            AudioController.Play("UIBtn");
            IsActive = true;

            // IsColl is set on the background, and on the upper screen only while it is up; OnBack
            // undoes each of these changes.
            manager.GetBgObj.IsColl = true;

            if (manager.GetUpScreen.IsUp)
            {
                manager.GetUpScreen.IsColl = true;
            }

            manager.GetCameraCon.MenuActive(true);

            if (Singleton<AdManager>.Instance != null)
            {
                // While the menu is open the rectangle ad is shown and banners are hidden; OnBack
                // shows the upper and lower banners again and hides the rectangle.
                Singleton<AdManager>.Instance.RectangleShow("レクタングル");
                Singleton<AdManager>.Instance.BannerHide(string.Empty);
            }
        }

        public void OnBack()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive) { return; }

            AudioController.Play("UIBtn");
            IsActive = false;

            // When the upper screen is up, the background's flag is left on and only the upper
            // screen's flag is cleared.
            if (!manager.GetUpScreen.IsUp)
            {
                manager.GetBgObj.IsColl = false;
            }

            if (manager.GetUpScreen.IsUp)
            {
                manager.GetUpScreen.IsColl = false;
            }

            manager.GetCameraCon.MenuActive(false);

            if(button.back != null)
            {
                // The back callback installed by UIManager re-enables the whole toolbar, which
                // Home hid when the menu opened.
                button.back.EventExecute();
            }

            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerShow("上段バナー");
                Singleton<AdManager>.Instance.BannerShow("下段バナー");
                Singleton<AdManager>.Instance.RectangleHide("レクタングル");
            }
        }

        public void OnHome()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }

            AudioController.Play("UIBtn");
            // Set before the event fires, so a second tap during the scene transition is ignored.
            istap = true;

            if (button.home != null)
            {
                button.home.EventExecute();
            }
        }

        public void OnSelect()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }

            AudioController.Play("UIBtn");
            istap = true;

            if (button.stageselect != null)
            {
                button.stageselect.EventExecute();
            }
        }

        public void OnMail()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive) { return; }

            // Unlike home and select, mail has no tap guard and can run repeatedly.
            AudioController.Play("UIBtn");
            
            if(button.mail != null)
            {
                button.mail.EventExecute();
            }
        }

        public void OnHint()
        {
            if (CameraFade.IsActive) { return; }

            AudioController.Play("UIBtn");

            if(Singleton <AdManager>.Instance != null)
            {
                // The rectangle ad is hidden while a hint is on screen, and OnHintClose shows it
                // again.
                Singleton<AdManager>.Instance.RectangleHide("レクタングル");
            }

            hintclose.SetActive(true);

            if(hintwebview != null)
            {
                hintwebview.Show();
            }

            uihint.HintShow();

            if (button.hint != null)
            {
                button.hint.EventExecute();
            }
        }

        public void OnHintClose()
        {
            // There is no CameraFade check here, so closing also works during a fade.
            AudioController.Play("UIBtn");

            if(hintwebview != null)
            {
                hintwebview.Hide();
            }

            hintclose.SetActive(false);

            if(Singleton <AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleShow("レクタングル");
            }
        }

        public void OnAnswer()
        {
            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive) { return; }

            AudioController.Play("UIBtn");
            // IsAnswewr stays true until the next Init, and the answer button is hidden.
            IsAnswewr = true;
            button.answer.SetActive(false, false);

            if (button.answer != null)
            {
                button.answer.EventExecute();
            }
        }

        public void SetBackEvent(EventDelegate.Callback callback)
        {
            // Each setter skips a button that is not assigned; otherwise the callback replaces the
            // previous one, and null clears it.
            if (button.back != null)
            {
                button.back.SetEvent(callback);
            }
        }

        public void SetHomeEvent(EventDelegate.Callback callback)
        {
            if (button.home != null)
            {
                button.home.SetEvent(callback);
            }
        }

        public void SetSelectEvent(EventDelegate.Callback callback)
        {
            if (button.stageselect != null)
            {
                button.stageselect.SetEvent(callback);
            }
        }

        public void SetHintEvent(EventDelegate.Callback callback)
        {
            if (button.hint != null)
            {
                button.hint.SetEvent(callback);
            }
        }

        public void SetAnswerEvent(EventDelegate.Callback callback)
        {
            if (button.answer != null)
            {
                button.answer.SetEvent(callback);
            }
        }

        public void SetMailEvent(EventDelegate.Callback callback)
        {
            if (button.mail != null)
            {
                button.mail.SetEvent(callback);
            }
        }
    }
}
