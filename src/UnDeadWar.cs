/*
 * Each undead joins a shared static list at Start. Unless frozen, it fires its bow each frame
 * through WarriorWar.Fire at the nearest warrior within 35 units.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnDeadWar : MonoBehaviour {

	public static List<UnDeadWar> listUnDead = new List<UnDeadWar> ();
	public float life = 300f;
	public float frozenTime;
	public Bow bow;
	private float fireTime;

	void Start () {
		listUnDead.Add (this);
	}

	/// <summary>
	/// A frozen undead doesn't shoot.
	/// </summary>
	void Update () {
		if (frozenTime > 0) {
			frozenTime -= Time.deltaTime;
			return;
		}
		fireTime = WarriorWar.Fire (this, bow.gameObject, WarriorWar.Nearest (WarriorWar.listWarrior, transform.position, 35f), fireTime);
	}

	/// <summary>
	/// The last undead to die wins the game.
	/// </summary>
	public void damageArrow (int n) {
		life -= 100 * n;
		if (life <= 0) {
			Destroy (gameObject);
			// Remove returns false for an undead already taken out, so a second lethal hit cannot
			// call Victory again.
			if (listUnDead.Remove (this) && listUnDead.Count == 0) {
				CanvasUI.canvasUI.Victory ();
			}
		}
	}

	public static void ClearAllList () {
		listUnDead.Clear ();
	}
}
