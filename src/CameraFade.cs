using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 画面フェード
/// In covers the screen, Out uncovers it. A scene transition covers, loads, holds the cover
/// while IsFadeLock is set (the new scene clears it), then uncovers. The fade runs on the
/// CoroutineCommon runner, so it survives the scene load; a new request replaces a pending one.
/// </summary>
public static class CameraFade
{
	public enum Mode
	{
		In, Out,
	}

	private static Coroutine current;

	private static object running;

	private static CoroutineCommon owner;

	/// <summary>覆いの濃さ (0: 透明, 1: 覆っている)</summary>
	public static float Alpha { get; private set; }

	public static bool IsActive { get { return running != null && owner != null; } }

	public static bool IsFadeLock { get; set; }

	public static bool IsLoadingTextShow { get; set; }

	public static int FadeTexture { get; private set; }

	public static Coroutine Start(Mode mode, float time)
	{
		return Run(Fade(mode == Mode.In ? 1f : 0f, time));
	}

	public static Coroutine Trans(float fadetime, string scenename)
	{
		return Trans(fadetime, scenename, 0f);
	}

	public static Coroutine Trans(float fadetime, string scenename, float waittime)
	{
		return Trans(fadetime, waittime, () => SceneManager.LoadScene(scenename));
	}

	public static Coroutine Trans(float fadetime, float waittime, Action action)
	{
		return Run(ITrans(fadetime, waittime, action));
	}

	// 何もないところから非表示にすると表示がバグるので、覆った状態から始める
	public static void SetCameraActive(bool isactive)
	{
		Alpha = isactive ? 1f : 0f;
	}

	public static void SetFadeTexture(int index)
	{
		FadeTexture = index;
	}

	private static Coroutine Run(IEnumerator routine)
	{
		if (current != null)
		{
			CoroutineCommon.Runner.StopCoroutine(current);
		}
		object token = new object();
		running = token;
		owner = CoroutineCommon.Runner;
		current = CoroutineCommon.Runner.StartCoroutine(IRun(routine, token));
		return current;
	}

	private static IEnumerator IRun(IEnumerator routine, object token)
	{
		yield return routine;
		if (running == token)
		{
			running = null;
			current = null;
		}
	}

	private static IEnumerator ITrans(float fadetime, float waittime, Action action)
	{
		yield return Fade(1f, fadetime);
		action();
		yield return null;
		yield return new WaitForSeconds(waittime);
		yield return new WaitWhile(() => IsFadeLock);
		yield return Fade(0f, fadetime);
	}

	private static IEnumerator Fade(float to, float time)
	{
		float from = Alpha;
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			Alpha = Mathf.Lerp(from, to, t / time);
			yield return null;
		}
		Alpha = to;
	}
}
