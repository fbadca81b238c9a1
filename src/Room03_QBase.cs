using UnityEngine;
using System.Collections;
using EscapeSystem;

/// <summary>
/// Shared base for room 3 puzzle parts. Init starts IInit as a coroutine so the room can wait on
/// each part in turn.
/// </summary>
public class Room03_QBase : MonoBehaviour, IRoom03Extention
{
    protected Room03 room03;
    protected ItemManager GetItem { get { return room03.GetItem; } }
    public Coroutine Init(Room03 _room03)
    {
        return StartCoroutine(IInit(_room03));
    }
    /// <summary>
    /// Overrides must yield this first, since it assigns room03.
    /// </summary>
    protected virtual IEnumerator IInit(Room03 _room03)
    {
        room03 = _room03;
        yield return null;
    }
}
