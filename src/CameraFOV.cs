/*
 * Scales the attached camera's vertical field of view by the screen height relative to 960 pixels,
 * once at Start, in edit mode as well.
 */
using UnityEngine;

/// <summary>
///カメラ画角変更クラス
///</summary>
[ExecuteInEditMode]
public class CameraFOV : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private Camera viewcamera;

    private float def_fov = 115;

    void OnEnable()
    {
        if (viewcamera == null)
        {
            viewcamera = gameObject.GetComponent<Camera>();
        }
    }


    void Start()
    {
        UpdateFOV();
    }

    /// <summary>
    ///画角更新
    ///</summary>
    private void UpdateFOV()
    {
        if (viewcamera == null)
            return;

        // For example, at 480 pixels high this gives 115 / (960 / 480) = 57.5, and at 960 pixels
        // it stays 115.
        viewcamera.fieldOfView = def_fov / (960f / Screen.height);
    }

}
