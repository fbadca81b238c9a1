/*
 * Wraps a tk2dCamera component, finding it on the cached game object the first time it is needed
 * and keeping it afterwards. Field of view, zoom, the Unity screen camera and the screen-to-world
 * and screen-to-ray conversions all go through that component. The class also holds serialized
 * bloom and FxPro image-effect references and bloom parameter structs. ImageEffectDisable switches
 * both effects off, and the one-argument SetBloomValue passes the current FxPro intensity and
 * softness to the three-argument overload.
 */
using UnityEngine;
using GameExtention;
using UnityStandardAssets.ImageEffects;

/// <summary>
///カメラベースクラス
///</summary>
public class BaseCamera : BaseObject
{
    [SerializeField]
    private tk2dCamera _camera;
    [SerializeField]
    protected BloomOptimized bloom = null;
    [SerializeField]
    protected FxPro fxpro = null;

    FxProNS.BloomHelperParams fxpro_bloomparams = new FxProNS.BloomHelperParams();
    protected UnityBloomParams unity_bloomparams = new UnityBloomParams();


    protected struct UnityBloomParams
    {
        public float threshold;     //しきい値
        public float intensity;     //強度
    }


    /// <summary>
    ///Unityカメラ
    ///</summary>
    public Camera GetCamera
    {
        // Goes through GetTK2DCamera, so the first access here also triggers the component lookup.
        get { return GetTK2DCamera.ScreenCamera; }
    }

    /// <summary>
    ///tkカメラ
    ///</summary>
    public tk2dCamera GetTK2DCamera
    {
        get
        {
            // GetComponent runs only while the serialized field is unset, and the result is kept
            // so later calls skip the lookup. If the object has no tk2dCamera, the field stays
            // null and the lookup runs again on the next call.
            if (_camera == null)
            {
                _camera = CacheGameObject.GetComponent<tk2dCamera>();
            }
            return _camera;
        }
    }

    /// <summary>
    ///カメラの画角
    ///</summary>
    public float FOV
    {
        get { return GetTK2DCamera.CameraSettings.fieldOfView; }
        set { GetTK2DCamera.CameraSettings.fieldOfView = value; }
    }

    /// <summary>
    ///ズーム
    ///</summary>
    public float Zoom
    {
        get { return GetTK2DCamera.ZoomFactor; }
        set { GetTK2DCamera.ZoomFactor = value; }
    }


    /// <summary>
    ///カメラエフェクトOn/Off
    ///</summary>
    public void ImageEffectSwitch()
    {
    }

    /// <summary>
    ///Bloomエフェクトパラメータの設定
    ///</summary>
    public void SetBloomValue(float threshold, float intensity, float softness)
    {
    }

    public void SetBloomValue(float threshold)
    {
        // Changes only the threshold and reuses the current FxPro intensity and softness. It reads
        // fxpro, so the FxPro reference must be assigned.
        SetBloomValue(threshold, fxpro.BloomParams.BloomIntensity, fxpro.BloomParams.BloomSoftness);
    }


    /// <summary>
    ///Bloomの設定を初期化
    ///</summary>
    public void BloomValueInit()
    {
    }


    /// <summary>
    ///FxProを使用しているかチェック
    ///</summary>
    public bool IsFxProUse()
    {
        return false;
    }

    /// <summary>
    ///カメラエフェクト無効
    ///</summary>
    public void ImageEffectDisable()
    {
        // Each effect is disabled only if it is currently enabled. Neither reference is checked
        // for null, so both serialized fields must be assigned.
        if (fxpro.enabled)
            fxpro.enabled = false;
        if (bloom.enabled)
            bloom.enabled = false;
    }

    /// <summary>
    ///スクリーン座標→10進数座標
    ///</summary>
    /// <param name="point">Point.</param>
    public Vector3 ScreenToWorldPoint(Vector3 point)
    {
        // Converts through the tk2dCamera's ScreenCamera. For a perspective camera, Unity reads
        // the point's z as the distance from that camera.
        return GetCamera.ScreenToWorldPoint(point);
    }

    /// <summary>
    ///スクリーン座標→Ray
    ///</summary>
    /// <param name="point">Point.</param>
    public Ray ScreenPointToRay(Vector3 point)
    {
        return GetCamera.ScreenPointToRay(point);
    }
}
