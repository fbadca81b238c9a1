// Stand-in for the third-party 2D camera kit: a zoom factor and the settings the game reads.
using UnityEngine;

public class tk2dCameraSettings
{
	public float fieldOfView = 60f;
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor { get; set; } = 1f;
	public Camera ScreenCamera => GetComponent<Camera>();
	public tk2dCameraSettings CameraSettings { get; } = new tk2dCameraSettings();
}
