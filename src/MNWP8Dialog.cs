/*
 * A confirmation popup built in code. Create spawns a GameObject named WP8Dialog and fills in the
 * title and message; the OK or cancel handler then reports YES or NO through OnComplete and
 * destroys that GameObject.
 */
using UnityEngine;

public class MNWP8Dialog : MNPopup {

	public static MNWP8Dialog Create(string title , string message) {

		MNWP8Dialog dialog = new GameObject("WP8Dialog").AddComponent<MNWP8Dialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.init();

		return dialog;
	}


	public void init() {

	}

	
	//--------------------------------------
	// DELEGATES
	//--------------------------------------



	public void OnOkDel() {
		OnComplete.Invoke(MNDialogResult.YES);
		Destroy(gameObject);	
	}
	
	
	public void OnCancelDel() {
		OnComplete.Invoke(MNDialogResult.NO);
		Destroy(gameObject);
	}

}
