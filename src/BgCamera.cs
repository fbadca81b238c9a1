/*
 * Extends the camera base with a close-up overlay object and a Gauss effect, which IsUpEffect
 * switches together. The serialized bgeffect and bggauss flags decide whether each part responds.
 * Init fetches the BlurOptimized component and the overlay's SpriteRenderer. Because IsGaussEnable
 * returns false, Init dims the sprite to 0.5 and hides the overlay if it starts active.
 */
using UnityEngine;
using GameExtention;
using UnityStandardAssets.ImageEffects;

/// <summary>
///背景カメラクラス
///</summary>
public class BgCamera : BaseCamera
{
    public enum BgEffect
    {
        OFF = 0,
        ON,
    }

    public enum BgGauss
    {
        OFF = 0,
        ON
    }

    [SerializeField]
    private GameObject upeffect_obj;
    [SerializeField]
    private Gauss gauss;
    private BlurOptimized blur;
    private SpriteRenderer upeffect_sprite;

    /// <summary>
    /// Only ON lets IsUpEffect show or hide the overlay object.
    /// </summary>
    public BgCamera.BgEffect bgeffect;
    public BgCamera.BgGauss bggauss;

    /// <summary>
    ///ボケの有効/無効
    ///</summary>
    public bool IsBlur
    {
        // blur is assigned in Init, so this property needs Init to have run first.
        get { return blur.enabled; }
        set { blur.enabled = value; }
    }

    /// <summary>
    ///アップエフェクトの表示/非表示
    ///</summary>
    public bool IsUpEffect
    {
        get
        {
            bool isactive = false;

            // Reports false when no overlay object is assigned.
            if (upeffect_obj != null)
            {
                isactive = upeffect_obj.activeSelf;
            }

            return isactive;
        }
        set
        {
            // オブジェクトの表示非表示
            if (upeffect_obj != null && bgeffect == BgEffect.ON)
            {
                // With bgeffect OFF the overlay is left as it is, so the getter can still report
                // true after setting false.
                upeffect_obj.SetActive(value);
            }

            // ガウスぼかし切り替え
            if (gauss != null && bggauss == BgGauss.ON && IsGaussEnable())
            {
                gauss.enabled = value;
            }
        }
    }

    /// <summary>
    ///アップエフェクトの表示/非表示
    ///</summary>
    public bool IsUpEffectObj
    {
        // Unlike IsUpEffect, this ignores bgeffect and requires upeffect_obj to be assigned.
        get { return upeffect_obj.activeSelf; }
        set { upeffect_obj.SetActive(value); }
    }


    /// <summary>
    ///初期化
    ///</summary>
    public void Init()
    {
        // ブラー取得
        blur = CacheGameObject.GetComponent<BlurOptimized>();

        // アップエフェクトスプライト取得
        if (upeffect_obj != null)
        {
            upeffect_sprite = upeffect_obj.GetComponent<SpriteRenderer>();
        }

        // ブラー無効時カラー下げて見栄え調整
        if (!IsGaussEnable() && upeffect_sprite != null)
            upeffect_sprite.SetColor(0.5f);

        // アップエフェクト非表示
        if (IsUpEffect)
        {
            // Going through IsUpEffect means the overlay is actually hidden only when bgeffect is
            // ON.
            IsUpEffect = false;
        }
    }

    /// <summary>
    ///ガウスぼかし有効
    ///</summary>
    private bool IsGaussEnable()
    {
        return false;
    }
}
