/*
 * Holds a title and a message string as public fields on a Unity component.
 */
using UnityEngine;

public class BaseWP8Popup : MonoBehaviour {
	
	public string title;
	public string message;
	
}
