/*
 * Counts scene time in hundredths and spends queued camera scroll one speedZ step per frame.
 */
using UnityEngine;

public class MainFunc : MonoBehaviour {

	// Hundredths of a second since the scene started.
	public static int timer;
	private float time;

	void Update () {
		time += Time.deltaTime;
		timer = (int)(time * 100);
		if (GoogleMobileAdsScript.moveZ > 0) {
			CameraManager.TranslateCameras (new Vector3 (0, 0, GoogleMobileAdsScript.speedZ));
			// Abs lets a negative speedZ scroll backwards and still use up moveZ.
			GoogleMobileAdsScript.moveZ -= Mathf.Abs (GoogleMobileAdsScript.speedZ);
		}
	}
}
