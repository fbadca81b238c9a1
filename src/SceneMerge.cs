/*
 * Works on stage scenes by name. From the active scene it derives the stage number, the next
 * stage's name and its UI scene, and LoadScenes adds that UI scene on top of the stage if it is
 * not loaded yet.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージシーンとそのUIシーンの結合
/// Stage scenes are named "StageNN"; each has its UI in "StageNN_UI".
/// </summary>
public static class SceneMerge
{
	// UIシーンを追加で読み込む
	public static IEnumerator LoadScenes()
	{
		string uiname = GetActiveSceneName() + "_UI";
		if (!GetScene(uiname).isLoaded)
		{
			yield return SceneManager.LoadSceneAsync(uiname, LoadSceneMode.Additive);
		}
	}

	public static Scene GetScene(string scenename)
	{
		return SceneManager.GetSceneByName(scenename);
	}

	public static string GetActiveSceneName()
	{
		return SceneManager.GetActiveScene().name;
	}

	public static int GetActiveSceneID()
	{
		int id;
		// "Stage07" gives 7; if what remains after removing "Stage" is not a number, id stays 0.
		int.TryParse(GetActiveSceneName().Replace("Stage", string.Empty), out id);
		return id;
	}

	public static string GetActiveSceneID(string prefix, string format)
	{
		return prefix + GetActiveSceneID().ToString(format);
	}

	public static string NextStageSceneName()
	{
		// From "Stage07" this gives "Stage08".
		return "Stage" + (GetActiveSceneID() + 1).ToString("d2");
	}
}
