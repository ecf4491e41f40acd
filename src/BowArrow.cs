using UnityEngine;

public class BowArrow : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only UnDeadWar targets take the 1 damage, and the arrow is destroyed on the first such hit.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		UnDeadWar warrior = other.gameObject.GetComponent<UnDeadWar> ();
		if (warrior!=null) {
			warrior.damageArrow (1);
			GameObject.Destroy (gameObject);
		}
	}
}
