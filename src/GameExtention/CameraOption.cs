/*
 * Records a close-up camera pose as a child transform. SetParams reparents the points transform,
 * copies a camera's position, local rotation and field of view, and names the point by the
 * parent's child count.
 */
using UnityEngine;

namespace GameExtention
{
    /// <summary>
    ///UPカメラ演出用クラス
    ///</summary>
    public class CameraOption : MonoBehaviour
    {
        [HideInInspector]
        [SerializeField]
        private Transform points;
        [HideInInspector]
        [SerializeField]
        private float fov;
        public Transform Points
        {
            get
            {
                if (points == null)
                {
                    // Falls back to this component's own transform when none was serialized.
                    points = transform;
                }
                return points;
            }
        }

        public float FOV
        {
            get { return fov; }
        }

        public void SetParams(Transform parent, BaseCamera _camera)
        {
            Points.parent = parent;
            Points.position = _camera.Position;
            Points.localRotation = _camera.LocalRotation;
            fov = _camera.FOV;
            // The count is taken after reparenting, so the first point under an empty parent is
            // named "01" and the second "02".
            Points.name = parent.childCount.ToString("d2");
        }
    }
}
