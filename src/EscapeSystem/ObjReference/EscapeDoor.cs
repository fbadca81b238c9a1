/*
 * Implements the escape door reference. Init reads a clear-animation switch and a fade-time range
 * from PlayerPrefs, picks a random fade time, and finds the door's Animator and collider among the
 * background object events. With an animator, Open and SetHalfOpen play states, and animation
 * events call back AnimationEnd and HalfOpenFinish. Without one, playing starts the stage-clear
 * screen's fade, which ends in ClearButtonAnimaEnd. Each ending path switches to the stage-clear
 * background, enables the UI camera and starts the stage-clear event.
 */
using UnityEngine;
using System.Collections;
using System;
using EscapeSystem.ObjReferenceInterface;

namespace EscapeSystem.ObjReference
{
    /// <summary>
    /// 脱出ドアクラス
    /// </summary>
    public class EscapeDoor : MonoBehaviour, IReference
    {
        #region member
        private BaseGameManager manager;
        private Animator anima;
        private BoxCollider2D coll2d;
        AddEventDelegate addevent;
        AddEventSystem halfopenevent;
        Action halfanimaend;
        private bool ishalfopen;
        private float fadetime;
        private bool clearanima;

        public bool IsColl2D
        {
            get { return coll2d != null && coll2d.enabled; }
            set { if (coll2d != null) coll2d.enabled = value; }
        }
        #endregion

        #region interface method
        public void Init(BaseGameManager _manager)
        {
            // Only the exact stored string "on" enables the fade before the stage clear.
            clearanima = PlayerPrefs.GetString("clearanima", "off") == "on";
            string fade_data = PlayerPrefs.GetString("fadetime", "2.8,3.0");

            float firstfade = 0.0f;
            float secondfade = 0.0f;

            // The stored value needs two comma-separated numbers. A part that fails to parse
            // leaves that bound at 0, and a value without a comma makes the second index throw.
            float.TryParse(fade_data.Split(',')[0], out firstfade);
            float.TryParse(fade_data.Split(',')[1], out secondfade);

            // With the default "2.8,3.0", the result is a float from 2.8 to 3.0 inclusive.
            fadetime = UnityEngine.Random.Range(firstfade, secondfade);

            manager = _manager;
            anima = manager.GetBgObj.GetBgObjEventComponent<Animator>("空の門", "脱出ドア");
            coll2d = manager.GetBgObj.GetBgObjEventComponent<BoxCollider2D>("空の門", "脱出ドア");

            if (anima != null)
            {
                addevent = anima.GetComponent<AddEventDelegate>();
                if (addevent != null)
                {
                    // Registers AnimationEnd and HalfOpenFinish with the components on the
                    // animator's object, so its animation events call back into this class.
                    addevent.AddEvent(AnimationEnd);
                }
                halfopenevent = anima.GetComponent<AddEventSystem>();
                if (halfopenevent != null)
                {
                    halfopenevent.AddEvent(HalfOpenFinish);
                }
            }
            // スプライトクリアならココ
            else
            {
                // With no animator, the stage-clear screen receives the fade time and
                // ClearButtonAnimaEnd as its finish callback.
                manager.GetUIManager.GetStageClear.FadeInit(fadetime, ClearButtonAnimaEnd);
            }

        }

        public void UpShow(string upobjtag)
        {
        }

        public void UpClose(string upobjtag)
        {
        }

        public void UpAllClose(string upobjtag)
        {
        }
        #endregion

        #region public method

        public void Open(bool isfirst = true)
        {
            //脱出ドア→階段まで行くアニメーション(isfirst時は再入室じゃない)
            AnimationPlay(isfirst ? "ドア開く" : "途中からドア開く");
        }

        public void SetHalfOpen(Action finished)
        {
            // The callback is stored after Play and runs later, when the half-open animation event
            // reaches HalfOpenFinish.
            AnimationPlay("半開き"); //半開きのみ先にPlayしなくてはいけないので、ここでPlay
            halfanimaend = finished;
        }

        //ここからanimationEvent

        /// <summary>
        ///階段へ行くアニメーション終了
        ///</summary>
        private void AnimationEnd() //animationEventで実行してるメソッド★
        {
            // With a positive fade time and the clear animation on, the stage-clear switch waits
            // for the fade. Otherwise it happens at once.
            if (fadetime > 0 && clearanima)
            {
                StartCoroutine(this.IFade());
            }
            else
            {
                manager.GetBgObj.ActiveStage("ステージクリア", "ステージクリア");
                manager.GetUIManager.GetUICamera.cachedCamera.enabled = true;
                manager.GetUIManager.GetStageClear.EventStart();
            }
        }

        /// <summary>
        ///終了前のアニメを再生（両開きの場合は無意味）
        ///</summary>
        public void HalfOpenWait() //animationEventで実行してるメソッド★
        {
            // Plays the waiting state only after HalfOpenFinish has set ishalfopen and only while
            // the door is active in the hierarchy. ishalfopen is never cleared, so later events
            // keep replaying it.
            if (ishalfopen && gameObject.activeInHierarchy)
            {
                AnimationPlay("半開き(待機)");
            }
        }

        //ここまでanimationEvent

        private void HalfOpenFinish()//animationEventで実行してるメソッド★
        {
            // Sets the flag that HalfOpenWait checks, then calls the stored callback, if any, on
            // every half-open event.
            ishalfopen = true;
            if (halfanimaend != null)
            {
                halfanimaend();
            }
        }

        private IEnumerator IFade()
        {
            CameraFade.IsLoadingTextShow = false;
            // Fades in over the random fadetime, then performs the same stage-clear switch as the
            // other two paths.
            yield return CameraFade.Start(CameraFade.Mode.In, fadetime);
            manager.GetBgObj.ActiveStage("ステージクリア", "ステージクリア");
            manager.GetUIManager.GetUICamera.cachedCamera.enabled = true;
            manager.GetUIManager.GetStageClear.EventStart();
        }
        #endregion

        #region private method

        /// <summary>
        ///アニメーションプレイ
        ///</summary>
        private void AnimationPlay(string animatag)
        {
            // 両開きの場合
            if (anima != null)
            {
                // The animator must contain states with these exact names.
                anima.Play(animatag);
            }
            // スプライトクリアならココ
            else
            {
                // Without an animator the tag is ignored and every call, SetHalfOpen included,
                // starts the stage-clear fade.
                manager.GetUIManager.GetStageClear.FadeStart();
            }
        }
        /// <summary>
        /// フェードを挟まずスプライトを差し替える
        /// </summary>
        private void ClearButtonAnimaEnd()
        {
            manager.GetBgObj.ActiveStage("ステージクリア", "ステージクリア");
            manager.GetUIManager.GetUICamera.cachedCamera.enabled = true;
            manager.GetUIManager.GetStageClear.EventStart();
        }

        #endregion
    }
}
