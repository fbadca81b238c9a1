/*
 * Runs a three-hand clock puzzle. Each hand button rotates its hand 30 degrees and steps a value
 * through 0 to 11. OK appends hour, minute and second to a list and passes it to the
 * Room04ClockCheck callback. That callback decides whether to clear the list through
 * PushedKeyClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Room04Clock : MonoBehaviour
{
    public Room04ClockCheck clockCheck;
    [SerializeField]
    List<GameObject> pushes = new List<GameObject>();
    [SerializeField]
    List<Collider2D> cols = new List<Collider2D>();
    [SerializeField]
    List<TweenRotation> rotas = new List<TweenRotation>();

    /// <summary>
    /// Each value counts presses from zero and wraps at 12, in step with twelve 30-degree turns.
    /// </summary>
    int hour;
    int minute;
    int second;

    List<int> pushedkey = new List<int>();

    public void Init(Room04ClockCheck check)
    {
        clockCheck = check;
    }
    public void OnBtn00(GameObject obj)
    {
        KeyPushed(obj.name);
    }
    public void OnBtn01(GameObject obj)
    {
        KeyPushed(obj.name);
    }
    public void OnBtn02(GameObject obj)
    {
        KeyPushed(obj.name);
    }
    /// <summary>
    /// The button's object name is parsed to pick its index into pushes, cols and rotas.
    /// </summary>
    void KeyPushed(string objname)
    {
        AudioController.Play("TenkeyBtn");
        int index = -1;
        int.TryParse(objname, out index);
        if (index == -1) { return; }
        cols[index].enabled = false;
        StartCoroutine(IPush(index));
    }
    IEnumerator IPush(int index)
    {
        pushes[index].SetActive(true);
        float frompos = rotas[index].transform.localEulerAngles.z;
        // Tweens from the current angle to 30 degrees less, so each press adds a further clockwise
        // step.
        float topos = frompos - 30f;
        rotas[index].from = new Vector3(0f, 0f, frompos);
        rotas[index].to = new Vector3(0f, 0f, topos);
        rotas[index].ResetToBeginning();
        rotas[index].PlayForward();

        yield return CoroutineCommon.Wait(0.5f);
        pushes[index].SetActive(false);
        // The value changes only after the half-second tween; for example, hour 11 becomes 12 and
        // then 0.
        if (index == 0)
        {
            hour++;
            if (hour == 12) { hour = 0; }
        }
        else if (index == 1)
        {
            minute++;
            if (minute == 12) {  minute = 0; }
        }
        else if (index == 2)
        {
            second++;
            if (second == 12) { second = 0; }
        }
        cols[index].enabled = true;
    }
    public void OnOkButton()
    {
        cols[3].enabled = false;
        pushes[3].SetActive(true);
        StartCoroutine(IOkPush());
    }
    IEnumerator IOkPush()
    {
        yield return CoroutineCommon.Wait(0.5f);
        cols[3].enabled = true;
        pushes[3].SetActive(false);

        // pushedkey is only emptied by PushedKeyClear, so each OK press appends three more values
        // to what remains.
        pushedkey.Add(hour);
        pushedkey.Add(minute);
        pushedkey.Add(second);
        PushedKeyCheck();
    }
    void PushedKeyCheck()
    {
        if (clockCheck != null)
        {
            clockCheck.Invoke(pushedkey);
        }
    }
    public void PushedKeyClear()
    {
        pushedkey.Clear();
    }
}
