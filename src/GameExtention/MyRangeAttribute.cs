/*
 * Carries a min and max bound for a field, for an inspector drawer to read.
 */
using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// インスペクターの値の範囲
	/// </summary>
	public class MyRangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;

		public MyRangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
