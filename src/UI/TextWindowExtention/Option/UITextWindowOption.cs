using UnityEngine;

namespace UI.TextWindowExtention.Option
{
	/// <summary>
	/// TextWindow上のオプション（選択肢上のボタンの部分）
	/// </summary>
	public class UITextWindowOption : MonoBehaviour
	{
		[SerializeField]
		private GameObject body;

		[SerializeField]
		private UILabel label;

		/// <summary>
		/// 表示状態
		/// </summary>
		/// <value><c>true</c> if isactive; otherwise, <c>false</c>.</value>
		public bool IsActive
		{
			get { return body.activeSelf; }
			set { body.SetActive(value); }
		}

		/// <summary>
		/// 文字
		/// </summary>
		/// <value>The label.</value>
		public string Label
		{
			get { return label.text; }
			set { label.text = value; }
		}
	}
}
