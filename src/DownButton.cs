/*
 * While pressed, raises GoogleMobileAdsScript.speedZ by 0.01 every frame from a start of 0.1, so
 * it is 0.2 after ten frames, and holds moveZ at 100. Release sets both to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DownButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {

	bool isDown = false;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (isDown) {
			GoogleMobileAdsScript.speedZ += 0.01f;
			GoogleMobileAdsScript.moveZ = 100f;
		}
	}
	public void OnPointerDown(PointerEventData eventData) {
		GoogleMobileAdsScript.speedZ = 0.1f;
		GoogleMobileAdsScript.moveZ = 100f;
		isDown = true;
	}
	public void OnPointerUp(PointerEventData eventData) {
		isDown = false;
		GoogleMobileAdsScript.speedZ = 0f;
		GoogleMobileAdsScript.moveZ = 0f;
	}
	public void OnDrag(PointerEventData eventData) {
	}
}
