/*
 * String helpers that join any values into one string and percent-escape text for a URL.
 */
using System;
using System.Text;

/// <summary>
/// 共通メソッド
/// </summary>
public static class PublicMethod
{
	public static string StringBuild(params object[] args)
	{
		StringBuilder builder = new StringBuilder();
		foreach (object arg in args)
		{
			// A null argument adds nothing.
			builder.Append(arg);
		}
		return builder.ToString();
	}

	// 空白は%20、日本語もエスケープする
	public static string MyEscapeURL(string url)
	{
		return Uri.EscapeDataString(url);
	}
}
