// Stand-in for the third-party bloom effect: its parameters only; nothing is rendered.
using UnityEngine;

namespace FxProNS
{
	public class BloomHelperParams
	{
		public float BloomIntensity = 1f;
		public float BloomSoftness = 1f;
	}
}

public class FxPro : MonoBehaviour
{
	public FxProNS.BloomHelperParams BloomParams = new FxProNS.BloomHelperParams();
}
