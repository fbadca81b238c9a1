/*
 * A result screen that fades in from the camera fade and plays the alpha tweens on both panels. It
 * then leaves either to the Home scene or to the review URL stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour {

	[SerializeField]
	private GameObject result;
	[SerializeField]
	private GameObject resultui;

	IEnumerator Start(){
		//何もないところから非表示にすると表示がバグるので
		CameraFade.SetCameraActive(true);

		CameraFade.IsLoadingTextShow = false;
		CameraFade.IsFadeLock = false;
		yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);

		CameraFade.IsLoadingTextShow = true;
		CameraFade.IsFadeLock = false;

		result.GetComponent<TweenAlpha>().PlayForward();
		resultui.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitWhile(()=>CameraFade.IsActive);
	}

	bool istap;

	public void OnReviewCancel(){

		AudioController.Play("UIBtn");

		// Taps are ignored while a fade runs or after the first accepted tap, so the Home
		// transition starts at most once.
		if (CameraFade.IsActive || istap)
			return;
		
		istap = true;
		StartCoroutine(OnButton("Home"));
	}

	public void OnReview(){
		
		AudioController.Play("UIBtn");
		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));

	}

	IEnumerator OnButton(string scenename, IEnumerator ienumerator = null){

		var audio = AudioController.Play("UIBtn");
		// Waits for the click sound's clip length, or 0.2 s when Play returns null, so the sound
		// is heard before the 0.25 s scene change.
		yield return new WaitForSeconds(audio == null ? 0.2f : audio.clipLength);

		CameraFade.IsFadeLock = true;
		yield return CameraFade.Trans(0.25f, scenename);

	}

}
