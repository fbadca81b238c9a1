using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// ヒント文のダウンロード
	/// Each path is the start of an address; the stage's file is path + "stageNN.txt", one
	/// "key=text" a line ("\n" in a text is a line break).
	/// </summary>
	public class HintTextDL : MonoBehaviour
	{
		private readonly Dictionary<string, string> datas = new Dictionary<string, string>();

		public void Init(int stageid, string[] paths)
		{
			datas.Clear();
			foreach (string path in paths)
			{
				StartCoroutine(IDownload(PublicMethod.StringBuild(path, "stage", stageid.ToString("d2"), ".txt")));
			}
		}

		private IEnumerator IDownload(string url)
		{
			WWW www = new WWW(url);
			while (!www.isDone)
			{
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning(PublicMethod.StringBuild("HintTextDL: ", url, " ", www.error));
				yield break;
			}
			foreach (string line in www.text.Split('\n'))
			{
				int index = line.IndexOf('=');
				if (index > 0)
				{
					datas[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r').Replace("\\n", "\n");
				}
			}
		}

		// なければ空
		public string GetData(string key)
		{
			string text;
			return datas.TryGetValue(key, out text) ? text : string.Empty;
		}
	}
}
