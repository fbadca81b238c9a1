// Stand-in for the ad service's helpers: its server's address (a setting, AD_BASE_URL, that
// points at this machine), its log and its string builder.
using System;
using System.Text;
using UnityEngine;

namespace Ad.Extension
{
	public static class ServerExamination
	{
		public static string BaseURL => Environment.GetEnvironmentVariable("AD_BASE_URL") ?? "http://localhost/";
	}

	public static class AdDebug
	{
		public static void Log(object message) => Debug.Log(message);
		public static void LogWarning(object message) => Debug.LogWarning(message);
	}

	public static class AdExtensions
	{
		public static string StringBuild(params object[] args)
		{
			var builder = new StringBuilder();
			foreach (object arg in args) builder.Append(arg);
			return builder.ToString();
		}
	}
}

namespace AdSettings.WebView
{
	public class AdWebViewSettings
	{
		public class Margin
		{
			public readonly int Left, Top, Right, Bottom;
			public Margin(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
			public override string ToString() => "Margin(" + Left + ", " + Top + ", " + Right + ", " + Bottom + ")";
		}
	}
}
