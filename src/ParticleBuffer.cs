/*
 * Restarts its ParticleSystem each time the object is enabled, in edit mode as well. Awake finds
 * the system on the same object if none was assigned.
 */
using UnityEngine;

/// <summary>
///パーティクルバッファクラス
///</summary>
[ExecuteInEditMode]
public class ParticleBuffer : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem self;
    [SerializeField]
    private float time;

    void Awake()
    {
        if (self == null)
            self = gameObject.GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        // Awake runs before the first OnEnable on the same object, so the lookup has already
        // happened by this point.
        if (self != null)
        {
            // パーティクル再生
            self.Play();
        }
    }

    void OnDisable()
    {
    }
}
