using UnityEngine;

public class Bow : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A WarriorWar hit takes 1 arrow damage and consumes this projectile.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		WarriorWar warrior = other.gameObject.GetComponent<WarriorWar> ();
		if (warrior!=null) {
			warrior.damageArrow (1);
			GameObject.Destroy (gameObject);
		}
	}
}
