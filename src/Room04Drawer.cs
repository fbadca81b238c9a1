/*
 * Runs a three-dial drawer lock whose buttons cycle text objects. Each dial press hides the
 * current text and advances its counter, wrapping at the list's Count. After 0.2 seconds it shows
 * the new text. OK appends the three counters to pushedkey and passes it to the DrawerCheck
 * callback. flagInit or PushedKeyClear empties the list between attempts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Room04Drawer : MonoBehaviour
{
    public DrawerCheck OnDrawerChek;
    [SerializeField]
    List<GameObject> pushs = new List<GameObject>();
    [SerializeField]
    List<Collider2D> cols = new List<Collider2D>();

    [SerializeField]
    List<GameObject> btn00text = new List<GameObject>();
    [SerializeField]
    List<GameObject> btn01text = new List<GameObject>();
    [SerializeField]
    List<GameObject> btn02text = new List<GameObject>();

    /// <summary>
    /// Index of the text shown on each dial; the three values are what OK submits.
    /// </summary>
    int btn00cnt = 0;
    int btn01cnt = 0;
    int btn02cnt = 0;

    List<int> pushedkey = new List<int>();


    public void Init(DrawerCheck check)
    {
        OnDrawerChek = check;
    }
    /// <summary>
    /// Same effect as PushedKeyClear; called to reset collected input before a new attempt.
    /// </summary>
    public void flagInit()
    {
        pushedkey.Clear();
    }
    /// <summary>
    /// With four texts, a counter of 3 goes to 0 on the next press.
    /// </summary>
    public void OnTenkey00()
    {
        AudioController.Play("TenkeyBtn");
        pushs[0].SetActive(true);
        cols[0].enabled = false;
        btn00text[btn00cnt].SetActive(false);
        btn00cnt++;
        if (btn00cnt >= btn00text.Count) { btn00cnt = 0; }
        StartCoroutine(ITenkeyPush(0));
    }
    public void OnTenkey01()
    {
        AudioController.Play("TenkeyBtn");
        pushs[1].SetActive(true);
        cols[1].enabled = false;
        btn01text[btn01cnt].SetActive(false);
        btn01cnt++;
        if (btn01cnt >= btn01text.Count) { btn01cnt = 0; }
        StartCoroutine(ITenkeyPush(1));
    }
    public void OnTenkey02()
    {
        AudioController.Play("TenkeyBtn");
        pushs[2].SetActive(true);
        cols[2].enabled = false;
        btn02text[btn02cnt].SetActive(false);
        btn02cnt++;
        if (btn02cnt >= btn02text.Count) { btn02cnt = 0; }
        StartCoroutine(ITenkeyPush(2));
    }
    /// <summary>
    /// The collider stays disabled until this delay ends, so presses cannot overlap on one dial.
    /// </summary>
    IEnumerator ITenkeyPush(int btn)
    {
        yield return CoroutineCommon.Wait(0.2f);
        pushs[btn].SetActive(false);
        cols[btn].enabled = true;
        switch (btn)
        {
            case 0: btn00text[btn00cnt].SetActive(true); break;
            case 1: btn01text[btn01cnt].SetActive(true); break;
            case 2: btn02text[btn02cnt].SetActive(true); break;
        }
    }
    public void OnOkBtn()
    {
        AudioController.Play("TenkeyBtn");
        pushs[3].SetActive(true);
        cols[3].enabled = false;
        StartCoroutine(IOkBtn());
    }
    IEnumerator IOkBtn()
    {
        yield return CoroutineCommon.Wait(0.5f);
        pushs[3].SetActive(false);
        cols[3].enabled = true;
        PushedKeyCheck();
    }
    /// <summary>
    /// Appends without clearing, so a second OK before a reset makes the list six long.
    /// </summary>
    void PushedKeyCheck()
    {
        pushedkey.Add(btn00cnt);
        pushedkey.Add(btn01cnt);
        pushedkey.Add(btn02cnt);
        if (OnDrawerChek != null)
        {
            OnDrawerChek.Invoke(pushedkey);
        }
    }
    public void PushedKeyClear()
    {
        pushedkey.Clear();
    }
}
