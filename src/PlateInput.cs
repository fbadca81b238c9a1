/*
 * Runs a three-dial plate puzzle where six buttons step three cycling groups of objects back and
 * forth, one visible object per group. Each OnTenkey handler plays a sound and shows the pressed
 * sprite. It disables the button's collider, hides the group's current object and moves that
 * group's counter. ITenkeyPush then restores the button after 0.1 seconds and shows the object at
 * the new counter. It then calls BtnCheck01, which reports to the PlateCheck callback once the
 * counters reach 1, 2 and 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlateInput : MonoBehaviour
{
    public PlateCheck platecheck;
    [SerializeField]
    List<GameObject> pushs = new List<GameObject>();
    [SerializeField]
    List<Collider2D> cols = new List<Collider2D>();

    [SerializeField]
    List<GameObject> btn00color = new List<GameObject>();
    [SerializeField]
    List<GameObject> btn01color = new List<GameObject>();
    [SerializeField]
    List<GameObject> btn02color = new List<GameObject>();
    /// <summary>
    /// Collects the three counter values when the target combination is reached; it is only
    /// appended to here.
    /// </summary>
    List<int> pushedbtn = new List<int>();
    /// <summary>
    /// Index of the visible object in each group; buttons 0/1 drive btn00cnt, 2/3 drive btn01cnt,
    /// 4/5 drive btn02cnt.
    /// </summary>
    int btn00cnt = 0;
    int btn01cnt = 0;
    int btn02cnt = 0;

    public void Init(PlateCheck check)
    {
        platecheck = check;
    }
    /// <summary>
    /// Steps group 0 backward; stepping below zero wraps to 3, so from 0 it goes to 3.
    /// </summary>
    public void OnTenkey00()
    {
        AudioController.Play("TenkeyBtn");
        pushs[0].SetActive(true);
        cols[0].enabled = false;
        // The old object is hidden now, and the new one is shown only after the press delay in
        // ITenkeyPush.
        btn00color[btn00cnt].SetActive(false);
        btn00cnt--;
        if (btn00cnt < 0) { btn00cnt = 3; }
        StartCoroutine(ITenkeyPush(0));
    }
    /// <summary>
    /// Steps group 0 forward, wrapping to 0 at the list's Count; with four objects, 3 goes to 0.
    /// </summary>
    public void OnTenkey01()
    {
        AudioController.Play("TenkeyBtn");
        pushs[1].SetActive(true);
        cols[1].enabled = false;
        btn00color[btn00cnt].SetActive(false);
        btn00cnt++;
        if (btn00cnt >= btn00color.Count) { btn00cnt = 0; }
        StartCoroutine(ITenkeyPush(1));
    }
    public void OnTenkey02()
    {
        AudioController.Play("TenkeyBtn");
        pushs[2].SetActive(true);
        cols[2].enabled = false;
        btn01color[btn01cnt].SetActive(false);
        btn01cnt--;
        if (btn01cnt < 0) { btn01cnt = 3; }
        StartCoroutine(ITenkeyPush(2));
    }
    public void OnTenkey03()
    {
        AudioController.Play("TenkeyBtn");
        pushs[3].SetActive(true);
        cols[3].enabled = false;
        btn01color[btn01cnt].SetActive(false);
        btn01cnt++;
        if (btn01cnt >= btn01color.Count) { btn01cnt = 0; }
        StartCoroutine(ITenkeyPush(3));
    }
    public void OnTenkey04()
    {
        AudioController.Play("TenkeyBtn");
        pushs[4].SetActive(true);
        cols[4].enabled = false;
        btn02color[btn02cnt].SetActive(false);
        btn02cnt--;
        if (btn02cnt < 0) { btn02cnt = 3; }
         StartCoroutine(ITenkeyPush(4));
    }
    public void OnTenkey05()
    {
        AudioController.Play("TenkeyBtn");
        pushs[5].SetActive(true);
        cols[5].enabled = false;
        btn02color[btn02cnt].SetActive(false);
        btn02cnt++;
        if (btn02cnt >= btn02color.Count) { btn02cnt = 0; }
        StartCoroutine(ITenkeyPush(5));
    }
    /// <summary>
    /// Waits 0.1 seconds and then re-enables the collider, so the same button cannot be pressed
    /// again until this delay ends.
    /// </summary>
    IEnumerator ITenkeyPush(int btn)
    {
        yield return CoroutineCommon.Wait(0.1f);
        pushs[btn].SetActive(false);
        cols[btn].enabled = true;
        switch (btn)
        {
            // Each pair of buttons shows the current object of the group it shares, which is why
            // cases 0 and 1 are identical.
            case 0:  btn00color[btn00cnt].SetActive(true); break;
            case 1:  btn00color[btn00cnt].SetActive(true); break;
            case 2:  btn01color[btn01cnt].SetActive(true); break;
            case 3:  btn01color[btn01cnt].SetActive(true); break;
            case 4:  btn02color[btn02cnt].SetActive(true); break;
            case 5:  btn02color[btn02cnt].SetActive(true); break;
        }
        BtnCheck01();
    }
    /// <summary>
    /// Runs after every button release, so the check happens as soon as the last dial is moved into
    /// place.
    /// </summary>
    void BtnCheck01()
    {
        // All three comparisons must hold together, for example counters 1, 2, 3 pass while 1, 2,
        // 0 do not.
        if(btn00cnt == 1 & btn01cnt == 2 & btn02cnt == 3)
        {
            pushedbtn.Add(btn00cnt);
            pushedbtn.Add(btn01cnt);
            pushedbtn.Add(btn02cnt);

            if (platecheck != null)
            {
                platecheck.Invoke(pushedbtn);
            }
        }
    }
}
