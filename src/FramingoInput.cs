/*
 * Runs a four-key dial that checks itself after every key release, with no OK key. When the
 * counters read 1, 0, 1 and 0, it appends them to pushedbtn and passes that list to the
 * FramingoCheck handler from Init. Each press hides the key's current object, advances its counter
 * with wraparound, and after 0.2 s shows the object at the new index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FramingoInput : MonoBehaviour {
	
	[SerializeField]List<GameObject> pushes = new List<GameObject>();
	[SerializeField]List<Collider2D> cols = new List<Collider2D>();
	[SerializeField]List<GameObject>  btn00 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn01 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn02 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn03 = new List<GameObject>();
	
	/// <summary>
	/// Face index per key; all start at 0.
	/// </summary>
	int btn00cnt,btn01cnt,btn02cnt,btn03cnt;
	List<int> pushedbtn = new List<int>();
	
	public FramingoCheck framingocheck;
	
	public void Init(FramingoCheck check)
	{
		framingocheck = check;
	}
	
	public void OnTenkey00()
	{
		AudioController.Play("TenkeyBtn");
		pushes[0].SetActive(true);
		cols[0].enabled = false;
		btn00[btn00cnt].SetActive(false);
		btn00cnt ++;
		// With two objects the counter alternates 0, 1, 0, 1.
		if(btn00cnt >= btn00.Count)
			btn00cnt = 0;
		StartCoroutine(IFramingoPush(0));
	}
	
	public void OnTenkey01()
	{
		AudioController.Play("TenkeyBtn");
		pushes[1].SetActive(true);
		cols[1].enabled = false;
		btn01[btn01cnt].SetActive(false);
		btn01cnt ++;
		if(btn01cnt >= btn01.Count)
			btn01cnt = 0;
		StartCoroutine(IFramingoPush(1));
	}
	
	public void OnTenkey02()
	{
		AudioController.Play("TenkeyBtn");
		pushes[2].SetActive(true);
		cols[2].enabled = false;
		btn02[btn02cnt].SetActive(false);
		btn02cnt ++;
		if(btn02cnt >= btn02.Count)
			btn02cnt = 0;
		StartCoroutine(IFramingoPush(2));
	}
	
	public void OnTenkey03()
	{
		AudioController.Play("TenkeyBtn");
		pushes[3].SetActive(true);
		cols[3].enabled = false;
		btn03[btn03cnt].SetActive(false);
		btn03cnt ++;
		if(btn03cnt >= btn03.Count)
			btn03cnt = 0;
		StartCoroutine(IFramingoPush(3));
	}
	
	IEnumerator IFramingoPush(int btn)
	{
		yield return CoroutineCommon.Wait(0.2f);
		pushes[btn].SetActive(false);
		cols[btn].enabled = true;
		switch(btn)
		{
		case 0:
			// Uses the already advanced counter, so the next face appears.
			btn00[btn00cnt].SetActive(true);
			break;
		case 1:
			btn01[btn01cnt].SetActive(true);
			break;
		case 2:
			btn02[btn02cnt].SetActive(true);
			break;
		case 3:
			btn03[btn03cnt].SetActive(true);
			break;
		}
		
		// Runs on every release, so the match is detected as soon as the last key lands on its
		// target.
		BtnCheck();
	}
	
	void BtnCheck()
	{
		// Keys 1 and 3 start at 0, so pressing key 0 and key 2 once each satisfies this, provided
		// btn00 and btn02 hold two or more objects.
		if(btn00cnt == 1 && btn01cnt == 0 && btn02cnt == 1 && btn03cnt == 0)
		{
			pushedbtn.Add(btn00cnt);
			pushedbtn.Add(btn01cnt);
			pushedbtn.Add(btn02cnt);
			pushedbtn.Add(btn03cnt);
			if(framingocheck != null)
				framingocheck(pushedbtn);
		}
	}
}
