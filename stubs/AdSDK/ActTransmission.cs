// Stand-in for the in-house analytics service: nothing leaves the machine; what the game sends
// is kept in Sent.
using System.Collections;
using System.Collections.Generic;

namespace ActTransmission
{
	public class PostData
	{
		public readonly string Key;
		public readonly object Value;
		public PostData(string key, object value) { Key = key; Value = value; }
	}

	public class GetData
	{
		public readonly string Key;
		public readonly object Value;
		public GetData(string key, object value) { Key = key; Value = value; }
	}

	public static class DataTransmission
	{
		public static readonly List<PostData> Sent = new List<PostData>();

		public static IEnumerator LogToServer(bool isdebug, PostData data)
		{
			Sent.Add(data);
			yield break;
		}
	}
}
