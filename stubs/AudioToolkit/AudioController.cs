// Stand-in for the third-party audio toolkit: nothing is heard; each play is recorded and
// answers with a short clip length.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static readonly List<string> Played = new List<string>();

	public static AudioObject Play(string audioID)
	{
		Played.Add(audioID);
		return new AudioObject();
	}
}

public class AudioObject : MonoBehaviour
{
	public float clipLength => 0.1f;
}
