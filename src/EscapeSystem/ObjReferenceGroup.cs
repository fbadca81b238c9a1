using System.Collections.Generic;
using EscapeSystem.ObjReferenceInterface;
using UnityEngine;

namespace EscapeSystem
{
    /// <summary>
    /// 参照オブジェクト群管理クラス
    /// </summary>
    public class ObjReferenceGroup : MonoBehaviour
    {
        private BaseGameManager manager;

        private List<IReference> objs = new List<IReference>();

        /// <summary>
        /// 参照オブジェクトのリストを初期化
        /// </summary>
        /// <param name="_manager">Manager.</param>
        public void Init(BaseGameManager _manager)
        {
            manager = _manager;
            // The references are the IReference components on this game object.
            objs = new List<IReference>(GetComponents<IReference>());
            objs.ForEach((IReference ireference) =>
            {
                ireference.Init(manager);
            });
        }

        /// <summary>
        /// 参照インスタンスの取得
        /// </summary>
        public T GetReference<T>()
        {
            // Looks only on this game object, not its children; returns null when absent.
            return gameObject.GetComponent<T>();
        }  
    }
}
