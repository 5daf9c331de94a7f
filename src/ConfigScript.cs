/*
 * At start, keeps the screen awake, caps the frame rate, lowers the resolution, and starts
 * analytics tracking.
 */
using UnityEngine;
using SA.Analytics.Google;

public class ConfigScript : MonoBehaviour {

	public static float
	_MagicNumber = 660;
	
	void Start ()
	{
		Screen.sleepTimeout = -1;
		Application.targetFrameRate = 45;
		SetScreenSize();
		
		Manager.StartTracking();
	}
	
	void SetScreenSize()
	{
		int _DefaultWidth = 520;

		// A 1080x1920 screen gives a ratio of about 1.78 and a 520x924 resolution, so the aspect
		// is kept.
		float ratio = (float)Screen.height / Screen.width;
		
		Screen.SetResolution(_DefaultWidth, (int)(_DefaultWidth * ratio), true);
	}
}
