// Stand-in for the third-party audio toolkit: nothing is heard; each play answers with a short
// clip length.
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioObject Play(string audioID) => new AudioObject();
}

public class AudioObject : MonoBehaviour
{
	public float clipLength => 0.1f;
}
