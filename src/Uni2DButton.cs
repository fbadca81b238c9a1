/*
 * Briefly enlarges the object by scale, then after 0.1 seconds restores the size it had when the
 * call started.
 */
using UnityEngine;

/// <summary>
/// 押した時に拡大縮小するボタン
/// </summary>
public class Uni2DButton : MonoBehaviour
{
	[SerializeField]
	private float scale = 1.2f;

	public void Scaling()
	{
		StartCoroutine(IScaling());
	}

	private System.Collections.IEnumerator IScaling()
	{
		Vector3 basescale = transform.localScale;
		transform.localScale = basescale * scale;
		yield return new WaitForSeconds(0.1f);
		transform.localScale = basescale;
	}
}
