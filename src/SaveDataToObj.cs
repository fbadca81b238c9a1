/*
 * Mirrors one sprite object's enabled state, collider, transform and color into save data and
 * back. The sprite is either a Unity SpriteRenderer or an NGUI UI2DSprite, chosen by objtype.
 * Renderer and color accessors branch on that type; each accessor does nothing, or returns a
 * default, when its reference is empty. DataSet loads saved values and falls back to the
 * inspector's InitInfo, Save writes the current values, and DataInit first resets the saved values
 * to InitInfo. Keys come from the IObjEvent that DataSet finds on the sprite's transform, so
 * DataSet must run before Save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;

public class SaveDataToObj : MonoBehaviour 
{

    /// <summary>
    /// 初期値
    /// </summary>
    [System.Serializable]
    private class InitInfo
    {
        /// <summary>
        /// Inspector defaults, used when no saved value exists and by DataInit. rotation holds
        /// Euler angles, since SaveDataInit converts it with Quaternion.Euler.
        /// </summary>
        public Color color;
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
        public bool isenable;
        public bool iscoll;
    }

    /// <summary>
    /// オブジェクトの種類
    /// </summary>
    public enum ObjType
    {
        Unity2D,
        NGUI2D
    }

    /// <summary>
    /// Selects which of uni2d or ngui2d the renderer and color accessors use; the other one is
    /// ignored.
    /// </summary>
    [SerializeField] private ObjType objtype;
    [SerializeField] private SpriteRenderer uni2d;
    [SerializeField] private UI2DSprite ngui2d;
    [SerializeField] private Collider2D coll2d;

    [SerializeField] private InitInfo initinfo;

    //基本情報
    private Transform cachetransform;
    /// <summary>
    /// Looked up lazily by DataSet; every save key is built from its SearchTag.
    /// </summary>
    private IObjEvent iobjEvent;

    public Transform CacheTransform 
    {
        // Caches the sprite's transform on first access, and returns null while the selected
        // sprite reference is empty.
        get {
            if (objtype == ObjType.Unity2D) {
                if (cachetransform == null && uni2d != null) {
                    cachetransform = uni2d.transform;
                }
            } else if (objtype == ObjType.NGUI2D) {
                if (cachetransform == null && ngui2d != null) {
                    cachetransform = ngui2d.cachedTransform;
                }
            }
            return cachetransform;
        }
    }

    /// <summary>
    /// アクティブかどうか
    /// </summary>
    public bool IsActive 
    {
        // True when either the renderer or the collider is on (non-short-circuit OR); setting it
        // writes both.
        get { return IsRenderer | IsColl2D; }
        set { IsRenderer = value;
              IsColl2D = value;}
    }

    /// <summary>
    /// 描画表示か
    /// </summary>
    public bool IsRenderer 
    {
        get {
            // Reads false when the selected sprite reference is empty, so a missing renderer
            // counts as hidden.
            bool isbool = false;
            if(objtype == ObjType.Unity2D) {
                if (uni2d != null) {
                    isbool = uni2d.enabled;
                }
            } else if (objtype == ObjType.NGUI2D) {
                if (ngui2d != null) {
                    isbool = ngui2d.enabled;
                }
            }
            return isbool;
        }
        set {
            if (objtype == ObjType.Unity2D) {
                if (uni2d != null) {
                    uni2d.enabled = value;
                }
            } else if(objtype == ObjType.NGUI2D) {
                if (ngui2d != null) {
                    ngui2d.enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// コリジョンが有効か
    /// </summary>
    public bool IsColl2D 
    {
        get {
            bool isbool = false;
            // Collider access ignores objtype; a missing collider reads false and ignores writes.
            if (coll2d != null) {
                isbool = coll2d.enabled;
            }
            return isbool;
        }
        set {
            if (coll2d != null) { 
                coll2d.enabled = value;
            }
        }
    }

    /// <summary>
    /// スプライトの色
    /// </summary>
    public Color SpriteColor
    {
        get {
            // Returns white when the selected sprite is not set.
            Color color = Color.white;
            if(objtype == ObjType.Unity2D) {
                if(uni2d != null) {
                    color = uni2d.color;
                }
            } else if (objtype == ObjType.NGUI2D) {
                if(ngui2d != null) {
                    color = ngui2d.color;
                }
            }
            return color;
        }
        set {
            if(objtype == ObjType.Unity2D) {
                if (uni2d != null) {
                    uni2d.color = value;
                }
            } else if(objtype == ObjType.NGUI2D) {
                if(ngui2d != null) {
                    ngui2d.color = value;
                }
            }
        }
    }

    /// <summary>
    /// データの代入
    /// </summary>
    public void DataSet() {

        // iobjEvent is fetched once from CacheTransform's object and reused afterwards.
        if(iobjEvent == null) {
            iobjEvent = CacheTransform.GetComponent<IObjEvent>();
        }

        // Each value falls back to its InitInfo field when nothing is saved under its key;
        // position, rotation and scale all share the _transform key.
        IsRenderer = SaveDataUtility.GetBool(GetSaveTag("_enable"), initinfo.isenable);
        IsColl2D = SaveDataUtility.GetBool(GetSaveTag("_coll"), initinfo.iscoll);
        CacheTransform.localPosition = SaveDataUtility.GetLocalPos(GetSaveTag("_transform"), initinfo.position);
        CacheTransform.localRotation = SaveDataUtility.GetLocalRote(GetSaveTag("_transform"), initinfo.rotation);
        CacheTransform.localScale = SaveDataUtility.GetLocalScale(GetSaveTag("_transform"), initinfo.scale);
        SpriteColor = SaveDataUtility.GetColor(GetSaveTag("_color"), initinfo.color);
    }

    /// <summary>
    /// データ初期化後、データの代入を行う
    /// </summary>
    public void DataInit() {
        // Overwrites the saved entries with InitInfo and then reloads them, so the object ends at
        // its inspector defaults.
        SaveDataInit();
        DataSet();
    }

    IEnumerator IDataSet() 
    {
        IsRenderer = SaveDataUtility.GetBool(GetSaveTag("_enable"), initinfo.isenable);
        IsColl2D = SaveDataUtility.GetBool(GetSaveTag("_coll"), initinfo.iscoll);
        CacheTransform.localPosition = SaveDataUtility.GetLocalPos(GetSaveTag("_transform"), initinfo.position);
        CacheTransform.localRotation = SaveDataUtility.GetLocalRote(GetSaveTag("_transform"), initinfo.rotation);
        CacheTransform.localScale = SaveDataUtility.GetLocalScale(GetSaveTag("_transform"), initinfo.scale);
        SpriteColor = SaveDataUtility.GetColor(GetSaveTag("_color"), initinfo.color);
        yield return null;
    }

    public void Save() {
        // Writes the current state under the same four key suffixes that DataSet reads.
        SaveDataUtility.SetBool(GetSaveTag("_enable"), IsRenderer);
        SaveDataUtility.SetBool(GetSaveTag("_coll"), IsColl2D);
        SaveDataUtility.SetTransform(GetSaveTag("_transform"), CacheTransform);
        SaveDataUtility.SetColor(GetSaveTag("_color"), SpriteColor);
    }

    private void SaveDataInit() {
        SaveDataUtility.SetBool(GetSaveTag("_enable"), initinfo.isenable);
        SaveDataUtility.SetBool(GetSaveTag("_coll"), initinfo.iscoll);
        // Applies InitInfo to the transform directly before saving, because SetTransform takes the
        // Transform itself rather than separate values.
        CacheTransform.localPosition = initinfo.position;
        CacheTransform.localRotation = Quaternion.Euler(initinfo.rotation);
        CacheTransform.localScale = initinfo.scale;
        SaveDataUtility.SetTransform(GetSaveTag("_transform"), CacheTransform);
        SaveDataUtility.SetColor(GetSaveTag("_color"), initinfo.color);
    }

    /// <summary>
    /// セーブタグを返す
    /// </summary>
    private string GetSaveTag(string addtag) {
        // Builds the key from iobjEvent's SearchTag and a suffix such as _enable through
        // PublicMethod.StringBuild, giving four keys per object.
        return PublicMethod.StringBuild(iobjEvent.SearchTag, addtag);
    }



}
