/*
 * Runs a three-button dial: each press advances that button's counter, wrapping back to 0 after
 * its last color object, and swaps which color object is shown. OnTenkey00/01/02 show the pressed
 * sprite and disable the button's collider. ITenkeyPush undoes both after 0.2 s, shows the color
 * for the new count, and tests the three counters against one of two target combinations. A save
 * flag picks which combination is tested. On a match, the three counts are appended to pushedbtn
 * and handed to the artcheck callback that Init set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArtTenkey : MonoBehaviour
{

    /// <summary>
    /// Callback called with the matched counts; while it is null, a correct combination is still
    /// detected but nobody is told.
    /// </summary>
    public ArtCheck artcheck = null;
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
    int btn00cnt = 0;
    int btn01cnt = 0;
    int btn02cnt = 0;
    /// <summary>
    /// Filled only on a match and never cleared here, so every later match appends three more
    /// entries to the same list the callback already received.
    /// </summary>
    List<int> pushedbtn = new List<int>();

    public void Init(ArtCheck check)
    {
        artcheck = check;
    }

    /// <summary>
    /// Disabling the collider blocks a second press on this button until ITenkeyPush re-enables it,
    /// so the counter moves at most once per 0.2 s.
    /// </summary>
    public void OnTenkey00()
    {
        AudioController.Play("TenkeyBtn");
        pushs[0].SetActive(true);
        cols[0].enabled = false;
        btn00color[btn00cnt].SetActive(false);
        btn00cnt += 1;
        // Wraps the counter; with 10 color objects, a press at count 9 makes it 10, which resets
        // it to 0.
        if (btn00cnt >= btn00color.Count)
        {
            btn00cnt = 0;
        }
        StartCoroutine(ITenkeyPush(0));
    }

    public void OnTenkey01()
    {
        AudioController.Play("TenkeyBtn");
        pushs[1].SetActive(true);
        cols[1].enabled = false;
        btn01color[btn01cnt].SetActive(false);
        btn01cnt += 1;
        if (btn01cnt >= btn01color.Count)
        {
            btn01cnt = 0;
        }
        StartCoroutine(ITenkeyPush(1));
    }

    public void OnTenkey02()
    {
        AudioController.Play("TenkeyBtn");
        pushs[2].SetActive(true);
        cols[2].enabled = false;
        btn02color[btn02cnt].SetActive(false);
        btn02cnt += 1;
        if (btn02cnt >= btn02color.Count)
        {
            btn02cnt = 0;
        }
        StartCoroutine(ITenkeyPush(2));
    }

    IEnumerator ITenkeyPush(int btn)
    {
        yield return CoroutineCommon.Wait(0.2f);
        pushs[btn].SetActive(false);
        cols[btn].enabled = true;
        switch (btn)
        {
            case 0:
                // The counter was already advanced, so this shows the color for the new count, not
                // the one that was hidden.
                btn00color[btn00cnt].SetActive(true);
                break;
            case 1:
                btn01color[btn01cnt].SetActive(true);
                break;
            case 2:
                btn02color[btn02cnt].SetActive(true);
                break;
        }
        // Before the completion flag is saved, the first combination (2, 0, 6) is tested; once it
        // is set, only the second (8, 4, 7) is.
        if (!EscapeSystem.SaveDataUtility.GetBool("絵画01入力完了", false))
        {
            BtnCheck01();
        } else
        {
            BtnCheck02();
        }
    }

    void BtnCheck01()
    {
        if (btn00cnt == 2 && btn01cnt == 0 && btn02cnt == 6)
        {
            pushedbtn.Add(btn00cnt);
            pushedbtn.Add(btn01cnt);
            pushedbtn.Add(btn02cnt);
            if (artcheck != null)
            {
                artcheck(pushedbtn);
            }
        }
    }

    void BtnCheck02()
    {
        if (btn00cnt == 8 && btn01cnt == 4 && btn02cnt == 7)
        {
            pushedbtn.Add(btn00cnt);
            pushedbtn.Add(btn01cnt);
            pushedbtn.Add(btn02cnt);
            if (artcheck != null)
            {
                artcheck(pushedbtn);
            }
        }
    }
}
