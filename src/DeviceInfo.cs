/*
 * Static read-only properties that report the runtime's OS description, the OS major version
 * number and a screen density ratio.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 端末情報
/// </summary>
public static class DeviceInfo
{
	public static string GetAndroidType
	{
		get { return RuntimeInformation.OSDescription; }
	}

	public static int GetAndroidAPILevel
	{
		get { return Environment.OSVersion.Version.Major; }
	}

	// CSSピクセルあたりの端末ピクセル
	public static float WebDpiRatio
	{
		// Screen.dpi 320 gives 2, and 240 gives 1.5.
		get { return Screen.dpi / 160f; }
	}
}
