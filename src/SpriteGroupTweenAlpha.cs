using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SpriteRygroupTweenAlpha.
/// </summary>
public class SpriteGroupTweenAlpha : MonoBehaviour
{
	[SerializeField]
	private float _from;

	[SerializeField]
	private float _to;

	[SerializeField]
	private float _interval;

	[SerializeField]
	private List<SpriteRenderer> tween_groups;

	/// <summary>
	/// Gets or sets the on finished.
	/// </summary>
	/// <value>The on finished.</value>
	public Action OnFinished { get; set; }

	/// <summary>
	/// Gets or sets the game objec active.
	/// </summary>
	/// <value><c>true</c> if game objec active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	/// <summary>
	/// Play this instance.
	/// </summary>
	public void Play()
	{
		StartCoroutine(IPlay(_interval, _from, _to));
	}

	/// <summary>
	/// Play the specified interval startfrom and tartget.
	/// </summary>
	/// <param name="interval">Interval.</param>
	/// <param name="startfrom">Startfrom.</param>
	/// <param name="tartget">Tartget.</param>
	public Coroutine Play(float interval, float startfrom, float tartget)
	{
		return StartCoroutine(IPlay(interval, startfrom, tartget));
	}

	/// <summary>
	/// iPlays the specified interval startfrom and tartget.
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="interval">Interval.</param>
	/// <param name="startfrom">Startfrom.</param>
	/// <param name="tartget">Tartget.</param>
	private IEnumerator IPlay(float interval, float startfrom, float tartget)
	{
		// Real time is used, so the tween ignores timeScale and still runs while the game is
		// paused.
		float starttime = Time.realtimeSinceStartup;
		float diff = Time.realtimeSinceStartup - starttime;

		for (int i = 0; i < tween_groups.Count; i++)
		{
			tween_groups[i].SetColor(startfrom);
			// Renderers that an earlier fade to zero switched off are switched on again.
			if (!tween_groups[i].gameObject.activeSelf)
			{
				tween_groups[i].SetActive(true);
			}
		}

		// The interpolation factor can pass 1 on the last frame, so the final loop forces the
		// exact target alpha.
		while (diff <= interval)
		{
			for (int i = 0; i < tween_groups.Count; i++)
			{
				float alpha = Mathf.Lerp(startfrom, tartget, diff / interval);
				tween_groups[i].SetColor(alpha);
			}
			diff = Time.realtimeSinceStartup - starttime;
			yield return null;
		}

		for (int i = 0; i < tween_groups.Count; i++)
		{
			tween_groups[i].SetColor(tartget);
			// A target alpha of 0 or lower also deactivates each renderer once the fade ends.
			if (tartget <= 0)
			{
				tween_groups[i].SetActive(false);
			}
		}

		// OnFinished runs after every renderer holds the target alpha.
		if (OnFinished != null)
		{
			OnFinished();
		}
		yield return null;
	}
}
