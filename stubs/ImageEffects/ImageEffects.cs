// Stand-in for the engine vendor's standard image effects: components that are turned on and off;
// nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour { }
	public class BlurOptimized : MonoBehaviour { }
}
