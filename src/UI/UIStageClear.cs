/*
 * Stage clear screen plus the buttons that leave a stage. Init parses the stage number and adds
 * two TweenAlpha components to the fade sprite. FadeInit configures them, FadeStart plays a
 * partial darkening that then enables the clear button, and OnClearButton plays the rest to full
 * opacity, whose finish hides the fade and runs the given action. EventStart records the clear,
 * while home, select, retry and next load a scene through OnButton after hiding ads and waiting
 * for the click sound. ButtonObj is the serializable button used by the menu and the bottom bar.
 */
using UnityEngine;
using System.Collections;
using ActTransmission;
using System.Collections.Generic;
using System;

namespace UI
{
    public class UIStageClear : MonoBehaviour, IUIObject
    {
        public bool IsActive
        {
            get
            {
                return panel.activeSelf;
            }
            set
            {
                panel.SetActive(value);
            }
        }
        public bool IsFadeScreen
        {
            get
            {
                return clearfade.activeSelf;
            }
            set
            {
                // The panel is only switched on here; setting false while it is active leaves it
                // shown and hides just the fade object.
                if (!IsActive) { IsActive = value; }

                clearfade.SetActive(value);
            }
        }
        public bool IsClearScreen
        {
            get
            {
                return clearobj.activeSelf;
            }
            set
            {
                if (!IsActive) { IsActive = value; }

                clearobj.SetActive(value);
            }
        }

        [SerializeField]
        private GameObject panel;
        [SerializeField]
        private GameObject clearfade;
        [SerializeField]
        private GameObject fadesprite;
        [SerializeField]
        private TweenAlpha clearbutton;
        [SerializeField]
        private GameObject clearobj;

        private BaseGameManager manager;
        private List<TweenAlpha> clearfades = new List<TweenAlpha>();
        private Collider2D coll_clearbutton;
        private int stageid;

        private bool istap;
        private bool isclearbutton;

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;
            
            // Example: "Stage12" becomes "12" and stageid 12; if the rest is not a number,
            // TryParse fails and stageid is 0.
            string stagenumber =  SceneMerge.GetActiveSceneName().Replace("Stage", string.Empty);
            int.TryParse(stagenumber, out stageid);
            
            //FadeObjを増やす
            for (int i = 0; i < 2; i++)
            {
                // Each added tween is disabled right away, so it does not run until FadeStart or
                // OnClearButton plays it.
                clearfades.Add(fadesprite.AddComponent<TweenAlpha>());
                clearfades[i].enabled = false;
            }

            coll_clearbutton = clearbutton.GetComponent<Collider2D>();
            // The clear button cannot be pressed until the first fade has finished.
            coll_clearbutton.enabled = false;
        }

        public void FadeInit(float fadetime, Action action)
        {
            //フェードを設定
            clearfades[0].duration = 0.5f;
            // The first stage fades from 0 to 0.3 over half a second, and the second continues
            // from that 0.3 to full over fadetime, so they join without a jump; Init must already
            // have filled clearfades.
            clearfades[0].from = 0f;
            clearfades[0].to = 0.3f;
            clearfades[0].SetOnFinished(delegate ()
            {
                CoroutineCommon.Wait(delegate ()
                {
                    coll_clearbutton.enabled = true;
                });
            });
            clearfades[1].duration = fadetime;
            clearfades[1].from = clearfades[0].to;
            clearfades[1].to = 1f;
            clearfades[1].SetOnFinished(delegate ()
            {
                // The fade screen is hidden before the action runs.
                IsFadeScreen = false;
                action();
            });
        }

        public void FadeStart()
        {
            AudioController.Play("Joint");
            IsFadeScreen = true;
            clearfades[0].PlayForward();
            clearbutton.PlayForward();
        }

        public void OnClearButton()
        {
            // isclearbutton is never reset, so the second fade can be started only once.
            if (isclearbutton) { return; }

            AudioController.Play("UIBtn");
            isclearbutton = true;

            clearfades[1].PlayForward();
        }

        public void EventStart()
        {
            PostData post = new PostData("clearstage", stageid);
            // The log is sent in a coroutine that is not waited for, so the flags below are saved
            // whatever it returns.
            StartCoroutine(DataTransmission.LogToServer(false, post));

            // Example: for stageid 3, the key built with 4 marks the next stage unlocked and the
            // key built with 3 marks this one cleared, each set to 1.
            string clear = PublicMethod.StringBuild("ステージ", stageid + 1, "_解放");
            PlayerPrefs.SetInt(clear, 1);

            string clear2 = PublicMethod.StringBuild("ステージ", stageid, "_クリア");
            PlayerPrefs.SetInt(clear2, 1);

            IsClearScreen = true;
        }

        /// <summary>
        /// ホームボタン
        /// </summary>
        public void OnHome()
        {
            AudioController.Play("UIBtn");

            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }
            // istap is never reset here, so only the first of home, select, retry or next starts a
            // scene change.
            istap = true;

            StartCoroutine(OnButton("Home"));
        }

        /// <summary>
        /// ステージセレクトボタン
        /// </summary>
        public void OnSelect()
        {
            AudioController.Play("UIBtn");

            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }
            istap = true;

            StartCoroutine(OnButton("Select"));
        }

        public void OnRetry()
        {
            AudioController.Play("UIBtn");

            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }
            istap = true;

            StartCoroutine(OnButton(SceneMerge.GetActiveSceneName()));
        }

        public void OnNext()
        {
            AudioController.Play("UIBtn");

            //アドロードが終わっていないなら何もしない
            if (CameraFade.IsActive || istap) { return; }
            istap = true;

            StartCoroutine(OnButton(SceneMerge.NextStageSceneName()));
        }

        public void OnMail()
        {
            AdInterstitial.IsExclusion = true;

            string mailaddress = "bugreport@app.example";

            string body = PublicMethod.StringBuild("android", " ", "1.0.1", " ", "AliceRoom", "：不具合報告");
            // The subject text is URL-escaped so it can sit in the mailto link's query string.
            body = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(body));

            string bodybase = PublicMethod.StringBuild("mailto:", mailaddress, "?subject=", body);

            Application.OpenURL(bodybase);
        }

        public void OnSNS()
        {
        }
        
        private IEnumerator OnButton(string scenename, IEnumerator ienumerator = null)
        {
            if(Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleHide(string.Empty);
                Singleton<AdManager>.Instance.BannerHide(string.Empty);
            }

            AudioObject audio = AudioController.Play("UIBtn");

            // Waits for the click sound's clip length, or 0.1 seconds when no audio object is
            // returned, before the fade starts.
            yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.1f);

            CameraFade.IsLoadingTextShow = true;
            CameraFade.IsFadeLock = true;
            // Yielding keeps the coroutine alive through the 0.25 second fade into the named
            // scene.
            yield return CameraFade.Trans(0.25f, scenename);
        }
    }
    
    [Serializable]
    public class ButtonObj
    {
        [SerializeField]
        private UIBasicSprite button;

        /// <summary>
        /// Null until SetEvent is called; EventExecute does nothing then.
        /// </summary>
        private EventDelegate.Callback callback;

        public void SetActive(bool iscolor, bool value)
        {
            MyExtention.SetActive(button, iscolor, value);
        }

        public void SetEvent(EventDelegate.Callback _callback)
        {
            callback = _callback;
        }

        public void EventExecute()
        {
            if(callback != null)
            {
                callback();
            }
        }
    }
}
