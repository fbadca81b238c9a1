using GameExtention;
using UnityEngine;

/// <summary>
///UPカメラクラス
///</summary>
public class UpCamera : BaseCamera
{
    /// <summary>
    ///カメラタイプ
    ///</summary>
    public enum CameraType
    {
        Camera2D=0,     //2Dカメラ
        Camera3D        //3Dカメラ
    }

    /// <summary>
    ///背景クリック無効エリアのガウスぼかし有効これをreadにすることでガウスぼかし取得可能
    ///</summary>
    public bool IsGaussBlur
    {
        // A missing Gauss component reads as off and writes are ignored.
        get { return gauss != null && gauss.enabled; }
        set
        {
            if (gauss != null)
                gauss.enabled = value;
        }
    }
    //アイテム演出の背景ぼかし

    [HideInInspector]
    public CameraType cameratype;

    /// <summary>
    ///アイテムゲット演出ガウス取得
    ///</summary>
    [SerializeField]
    private Gauss gauss;

    /// <summary>
    /// カメラ初期化処理
    /// </summary>
    public void Init()
    {
        // Starts inactive so the background camera is what is shown first.
        if (IsActive)
        {
            IsActive = false;
        }
    }
}
