/*
 * Controls an option overlay made of a collider panel, a panel, a finish button and an ad close
 * button. IsGomadareActive shows or hides the panel together with both buttons. OnGomadareFinish
 * closes everything before running the callback stored through SetGomadareFinishEvent. OnAdHide
 * hides the rectangle ad through AdManager when one exists, then hides the close button.
 */
using EscapeSystem;
using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// オプション管理
    /// </summary>
    public class UIAliceOption : MonoBehaviour, IUIObject
    {
        /// <summary>
        /// コライダーパネル
        /// </summary>
        [SerializeField]
        private GameObject colpanel;
        /// <summary>
        /// オプションパネル
        /// </summary>
        [SerializeField]
        private GameObject panel;
        /// <summary>
        /// ごまだれ終了ボタン
        /// </summary>
        [SerializeField]
        private ButtonObj gomadare_finish;
        /// <summary>
        /// 広告終了ボタン
        /// </summary>
        [SerializeField]
        private ButtonObj adclose;
        private BaseGameManager manager;

        /// <summary>
        /// 生成時呼び出される メソッド
        /// </summary>
        /// <param name="_manager"></param>
        public void Init(BaseGameManager _manager)
        {
            this.manager = _manager;
        }

        /// <summary>
        /// プロパティを他クラスに公開する為のメソッド
        /// </summary>
        /// <param name="iscookie"></param>
        /// <returns></returns>
        public Coroutine ItemEvent(bool iscookie)
        {
            // Callers can yield on the returned Coroutine; IItemEvent only waits one frame.
            return StartCoroutine(IItemEvent(iscookie));
        }

        /// <summary>
        /// コライダー操作
        /// </summary>
        /// <param name="isactive"></param>
        public void ColPanelActive(bool isactive)
        {
            this.colpanel.SetActive(isactive);
        }

        private IEnumerator IItemEvent(bool iscookie)
        {
            yield return null;
        }

        /// <summary>
        /// パネルアクティブ管理
        /// </summary>
        /// <param name="isactive"></param>
        public void IsGomadareActive(bool isactive)
        {
            // The panel and both buttons take the same visible state, and the first SetActive
            // argument is false for both buttons.
            panel.SetActive(isactive);
            this.gomadare_finish.SetActive(false, isactive);
            this.adclose.SetActive(false, isactive);
        }

        /// <summary>
        /// 公開イベント
        /// </summary>
        /// <param name="callback"></param>
        public void SetGomadareFinishEvent(EventDelegate.Callback callback)
        {
            // Without a finish button, the callback is dropped.
            if (gomadare_finish != null)
            {
                gomadare_finish.SetEvent(callback);
            }
        }

        /// <summary>
        /// デリゲート受け取る
        /// </summary>
        public void OnGomadareFinish()
        {
            // Both panels are closed before the stored event runs, so the callback starts with the
            // overlay already hidden.
            ColPanelActive(false);
            IsGomadareActive(false);

            if (gomadare_finish != null)
            {
                this.gomadare_finish.EventExecute();
            }
        }

        /// <summary>
        /// 広告非表示
        /// </summary>
        public void OnAdHide()
        {
            // 広告非表示
            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.RectangleHide("レクタングル");
            }

            // The close button is hidden whether or not an AdManager exists.
            this.adclose.SetActive(false, false);
        }
    }
}
