/*
 * Switches the view between two scene cameras on each pointer press and publishes the active one
 * in the static mainCamera, which other scripts use for raycasts. TranslateCameras moves both
 * cameras together in world space and keeps each z between -335.7 and -263.5.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraManager : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler
{

	[SerializeField]
	public Camera camera1;
	[SerializeField]
	public Camera camera2;

	public static Camera mainCamera;
	private static Camera c1;
	private static Camera c2;

	public void OnDrag(PointerEventData eventData){
	 }

	public void OnPointerDown(PointerEventData eventData) {
		if (camera1.enabled) {
			camera1.enabled = false;
			camera2.enabled = true;
			mainCamera = camera2;
		} else {
			camera2.enabled = false;
			camera1.enabled = true;
			mainCamera = camera1;
		}
	}
	public void OnPointerUp(PointerEventData eventData) {
	}

	// Use this for initialization
	void Start () {
		// TranslateCameras reads these static copies, so Start must run before it.
		c1 = camera1;
		c2 = camera2;
		if (camera1.enabled) {
			mainCamera = camera1;
		} else {
			mainCamera = camera2;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each camera is clamped separately after the move, so a move of (0,0,10) from z -270 leaves
	/// both at -263.5 rather than -260.
	/// </summary>
	static public void TranslateCameras(Vector3 vector3){
		c1.transform.Translate (vector3,Space.World);
		c2.transform.Translate (vector3,Space.World);
		if (c1.transform.position.z > -263.5f) {
			c1.transform.position = new Vector3 (c1.transform.position.x, c1.transform.position.y, -263.5f);
		}
		if (c2.transform.position.z > -263.5f) {
			c2.transform.position = new Vector3 (c2.transform.position.x, c2.transform.position.y, -263.5f);
		}
		if (c1.transform.position.z < -335.7f) {
			c1.transform.position = new Vector3 (c1.transform.position.x, c1.transform.position.y, -335.7f);
		}
		if (c2.transform.position.z < -335.7f) {
			c2.transform.position = new Vector3 (c2.transform.position.x, c2.transform.position.y, -335.7f);
		}
	}
}
