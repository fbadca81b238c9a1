/*
 * Virtual joystick that follows the pointer while pressed. JoyStickDown and JoyStickUp set the
 * pressed flag. Each frame while it is pressed, and only after Init, Move places the knob at the
 * pointer, clamps it to a circle of radius maxradius and publishes the knob position divided by
 * that radius as Axis to JoyStickEvent. Releasing the stick or disabling the object recentres the
 * knob and zeros Axis.
 */
using UnityEngine;
using GameExtention;

namespace UI
{
    public class UIJoyStick : BaseObject
    {
        public Vector2 Axis { get; private set; }

        [MyRange(0f, 1f)]
        [SerializeField]
        private float MAX_RADIUS_RATE = 0.35f;

        [SerializeField]
        private UIBasicSprite joystick;
        [SerializeField]
        private UIBasicSprite bgsprite;

        private Camera ui_camera;

        private float maxradius;

        private bool istouch;
        private bool isinit;

        public Transform JoyStickInfo
        {
            get
            {
                return joystick.cachedTransform;
            }
        }

        public Transform JoyStickBgInfo
        {
            get
            {
                return bgsprite.cachedTransform;
            }
        }

        public JoyStickEventDelegate JoyStickEvent { get; set; }

        public delegate void JoyStickEventDelegate(Vector2 axis);
        
        private void OnDisable()
        {
            // Resetting here keeps the knob from staying pressed when the object is enabled again.
            istouch = false;
            Axis = Vector2.zero;
            JoyStickInfo.localPosition = Vector3.zero;
        }

        public void Init()
        {
            Axis = Vector2.zero;
            // maxradius is fixed here, so Init must run before Move, and a later change to the
            // background height is not picked up.
            maxradius = bgsprite.height * MAX_RADIUS_RATE;
            ui_camera = UICamera.mainCamera;
            isinit = true;

            if (IsActive)
            {
                IsActive = false;
            }
        }

        private void Update()
        {
            if (istouch && isinit)
            {
                DisplayConfirmation();
                Move();
            }
        }
        
        public void JoyStickDown()
        {
            istouch = true;
        }

        public void JoyStickUp()
        {
            istouch = false;
            Axis = Vector2.zero;
            JoyStickInfo.localPosition = Vector3.zero;
        }
        
        //半径の格根
        private void DisplayConfirmation()
        {
        }

        /// <summary>
        /// スティクの移動
        /// </summary>
        private void Move()
        {
            if(!bgsprite.cachedGameObject.activeSelf) { return; }

            Vector3 pos = ui_camera.ScreenToWorldPoint(Input.mousePosition);
            // The pointer is converted to a world point through the UI camera, so localPosition
            // becomes the knob's offset from its parent's origin.
            JoyStickInfo.position = pos;

            //移動量計算
            float movelength = Vector3.Distance(Vector3.zero, JoyStickInfo.localPosition);

            //移動量が半径を超えたとき
            if (movelength > maxradius) {

                //角度を求める
                float rad = CalcRadian(Vector3.zero, JoyStickInfo.localPosition);

                // Example: with maxradius 70 and a local position of (100, 0), the angle is 0 and
                // the knob is pulled back to (70, 0).
                Vector3 mypos = Vector3.zero;

                mypos.x = maxradius * Mathf.Cos(rad);
                mypos.y = maxradius * Mathf.Sin(rad);
                JoyStickInfo.localPosition = mypos;
            }

            //Axisに座標を保存
            Vector3 pos2 = JoyStickInfo.localPosition;
            // Dividing by maxradius keeps each Axis component between -1 and 1; the clamped (70,
            // 0) above gives Axis (1, 0).
            pos2.x = pos2.x / maxradius;
            pos2.y = pos2.y / maxradius;

            Axis = pos2;

            //AxisをJoyStickEventに送る
            if (JoyStickEvent != null)
            {
                // Fires every frame while the stick is held, even when Axis has not changed.
                JoyStickEvent(Axis);
            }
        }

        /// <summary>
        /// 角度を返す
        /// </summary>
        /// <param name="from">始点の座標</param>
        /// <param name="to">終点の座標</param>
        /// <returns>角度</returns>
        private float CalcRadian(Vector3 from, Vector3 to)
        {
            //座標の差分を求める
            float x = to.x - from.x;
            float y = to.y - from.y;

            //逆正接で角度の取得
            float rad = Mathf.Atan2(y, x);

            // Atan2 gives radians between -π and π, measured from the positive x axis.
            return rad;
        }
    }
}
