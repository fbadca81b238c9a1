/*
 * Copies copybase's text into label on the first frame they differ, then disables itself, so later
 * changes are not followed.
 */
using UnityEngine;

/// <summary>
/// UILabelの文字データをコピーする
/// </summary>
public class UILabelCopy : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	[SerializeField]
	private UILabel copybase;

	/// <summary>
	/// 文字データの監視
	/// </summary>
	private void Update()
	{
		if (label != null && copybase != null)
		{
			if (label.text != copybase.text)
			{
				label.text = copybase.text;
				enabled = false;
			}
		}
	}
}
