// Stand-in for the in-house web view glued to the UI kit: it builds the page's URL from its base
// (a setting) and the query values, and only records whether the page is shown.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NGUIWebview : MonoBehaviour
{
	public class GetDataObj
	{
		public readonly ActTransmission.GetData data;
		public GetDataObj(ActTransmission.GetData data) { this.data = data; }
	}

	[SerializeField]
	private string url = "";

	public List<GetDataObj> getdatas = new List<GetDataObj>();

	public string URL { get; private set; }
	public bool IsShown { get; private set; }

	public void Init() => URL = url + "?" + string.Join("&", getdatas.Select(d => d.data.Key + "=" + d.data.Value));
	public void Show() => IsShown = true;
	public void Hide() => IsShown = false;
}
