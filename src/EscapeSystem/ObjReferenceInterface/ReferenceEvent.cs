/*
 * Holds show and close event fields and a text-shown flag for reference objects; the class has no
 * behaviour of its own.
 */
using UnityEngine;

namespace EscapeSystem.ObjReferenceInterface
{
    /// <summary>
    /// 参照オブジェクトのイベント用クラス
    /// </summary>
    public class ReferenceEvent : MonoBehaviour
    {
        public Event.Show OnShow; //牢屋、クッキーの扉
        public Event.Close OnClose;
        protected bool istextshow;

    }
}
