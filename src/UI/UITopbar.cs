/*
 * Exposes the top bar's home and stage select buttons and the current text of its stage number
 * label, all set in the inspector.
 */
using UnityEngine;

namespace UI
{
	/// <summary>
	/// 上のツールバー (ホーム、ステージ選択、ステージ番号)
	/// </summary>
	public class UITopbar : MonoBehaviour
	{
		[SerializeField]
		private ButtonObj home;

		[SerializeField]
		private ButtonObj select;

		[SerializeField]
		private UILabel stagenumber;

		public ButtonObj Home { get { return home; } }

		public ButtonObj Select { get { return select; } }

		public string StageNumberLabel { get { return stagenumber.text; } }
	}
}
