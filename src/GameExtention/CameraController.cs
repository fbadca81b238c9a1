/*
 * Groups the background camera and the close-up camera and exposes them along with their active
 * state. Setting IsUpCamera moves the image effects to whichever camera becomes active before
 * switching the close-up camera. MenuActive swaps the overlay and blur effects as the menu opens
 * or closes, depending on whether the close-up camera is showing. Awake fills in missing camera
 * references from the children, and Init lets each camera run its own setup.
 */
using UnityEngine;

namespace GameExtention
{
    /// <summary>
    ///ゲームカメラ制御クラス
    ///</summary>
    public class CameraController : MonoBehaviour
    {
        float rote_value;

        [SerializeField]
        private BgCamera stage_cam;
        [SerializeField]
        private UpCamera sub_cam;

        [SerializeField]
        private GameObject option3d;

        private int stagecam_count;
        private bool isbgcameragauss;

        public BgCamera GetBgCamera
        {
            get { return stage_cam; }
        }

        public UpCamera GetUpCamera
        {
            get { return sub_cam; }
        }

        public bool IsBgCamera
        {
            get { return GetBgCamera.IsActive; }
            set { GetBgCamera.IsActive = value; }
        }

        public bool IsUpCamera
        {
            get { return GetUpCamera.IsActive; }
            set
            {
                // The outgoing camera's effects are disabled before the incoming camera's are
                // switched, and the active flag changes last.
                if (value)
                {
                    GetBgCamera.ImageEffectDisable();
                    GetUpCamera.ImageEffectSwitch();
                }
                else
                {
                    GetUpCamera.ImageEffectDisable();
                    GetBgCamera.ImageEffectSwitch();
                }
                GetUpCamera.IsActive = value;
            }
        }

        void Awake()
        {
            // If either reference is missing, both are looked up again, inactive children
            // included.
            if (stage_cam == null || sub_cam == null)
            {
                EditorInit();
            }
        }

        public void EditorInit()
        {
            stage_cam = transform.GetComponentInChildren<BgCamera>(true);
            sub_cam = transform.GetComponentInChildren<UpCamera>(true);
        }

        /// <summary>
        ///カメラの初期化
        ///</summary>
        public void Init()
        {
            //カメラ初期化処理
            stage_cam.Init();
            // BgCamera.Init hides the overlay, and UpCamera.Init deactivates the close-up camera
            // if it is active.
            sub_cam.Init();
        }

        /// <summary>
        ///カメラメニュー起動時の変更処理
        ///</summary>
        public void MenuActive(bool isactive)
        {
            if (isactive)
            {
                //メニュー起動時(パズルエリアを表示するか、ステージ画面を表示するか)
                if (!sub_cam.IsActive)
                    stage_cam.IsUpEffect = true; //パズルエリア非表示時（ステージ画面表示）
                else
                {
                    // With a close-up showing, the overlay object is forced visible directly,
                    // bypassing the bgeffect check in IsUpEffect, and the close-up camera's Gauss
                    // blur is switched on.
                    stage_cam.IsUpEffect = false;
                    stage_cam.IsUpEffectObj = true;
                    sub_cam.IsGaussBlur = true; //パズルエリア表示時（アップの背景がボケるようにする）
                }
            }
            else
            {
                // 待機起動時に表示するエフェクト
                if (sub_cam.IsActive)
                {
                    // When the menu closes with a close-up showing, the overlay is requested on
                    // and the close-up blur off. Without a close-up, the overlay is hidden.
                    stage_cam.IsUpEffect = true;
                    sub_cam.IsGaussBlur = false;
                }
                else
                    stage_cam.IsUpEffect = false;
            }
        }
    }
}
