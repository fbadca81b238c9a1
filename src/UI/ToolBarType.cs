/*
 * Bit flags, so All tests true for both Top and Bottom.
 */
using System;

namespace UI
{
	/// <summary>
	/// ツールバーの種類
	/// </summary>
	[Flags]
	public enum ToolBarType
	{
		Top = 1 << 0,
		Bottom = 1 << 1,
		All = Top | Bottom,
	}
}
