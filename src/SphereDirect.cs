using UnityEngine;

public class SphereDirect : MonoBehaviour {

	// The scene's template; the move-order markers are its clones.
	public static SphereDirect sphereDirect;

	void Awake () {
		if (sphereDirect == null) {
			sphereDirect = this;
			gameObject.SetActive (false);
		}
	}

	public void SetScale () {
		transform.localScale = sphereDirect.transform.localScale * 0.5f;
	}
}
