// Stand-in for the third-party native popup plugin's base: what a popup holds and reports.
using System;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public abstract class MNPopup : MonoBehaviour
{
	public string title;
	public string message;
	public Action<MNDialogResult> OnComplete = delegate { };
}
