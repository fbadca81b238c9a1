namespace UI.TextWindowExtention
{
	/// <summary>
	/// 文字データごとのウィンドウ設定
	/// </summary>
	public delegate void TextWindowSetting(EscapeSystem.TextDataAsset.DataObj dataobj);
}
