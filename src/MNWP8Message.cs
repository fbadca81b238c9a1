/*
 * A single-button message popup. Create spawns a WP8Message GameObject with its title and message
 * set, and onPopUpCallBack reports YES through OnComplete and then destroys the object.
 */
using UnityEngine;

public class MNWP8Message : MNPopup {



	public static MNWP8Message Create(string title , string message) {
		
		MNWP8Message dialog = new GameObject("WP8Message").AddComponent<MNWP8Message>();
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
	




	public void onPopUpCallBack()
	{
		OnComplete.Invoke(MNDialogResult.YES);
		Destroy(gameObject);
	}
}
