/*
 * Drives the player's warriors. Templates hide themselves at Awake and are cloned by
 * CreateWarrior. Every other warrior joins a shared static list at Start, and the selection,
 * stance and move helpers all walk that list. Each frame a warrior follows its move order, or else
 * in Attack stance closes on the nearest undead. Arrow warriors also shoot, and Workers add gold
 * every 5 s. Nearest and Fire are shared with UnDeadWar, which passes its own list and bow.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarriorWar : MonoBehaviour {

	public enum EWarType {
		Attack,
		Defence
	}

	public enum EWarriorType {
		Horse,
		Heavy,
		Sword,
		Spearman,
		Arrow,
		Worker,
		Gandalf
	}

	public static List<WarriorWar> listWarrior = new List<WarriorWar> ();
	public static WarriorWar horseWarrior;
	public static WarriorWar heavyWarrior;
	public static WarriorWar swordWarrior;
	public static WarriorWar spearmanWarrior;
	public static WarriorWar arrowWarrior;
	public static WarriorWar workerWarrior;

	/// <summary>
	/// Templates never join listWarrior: Awake deactivates them, and Start only runs on active
	/// objects.
	/// </summary>
	public bool isTemplate;
	public EWarriorType WarriorType;
	public EWarType warType = EWarType.Defence;
	public float life;
	public int Energy;
	public int goldEarningCount = 20;
	public bool isSelected;
	public BowArrow bowArrow;

	private bool hasOrder;
	private Vector3 orderPosition;
	private float fireTime;
	private float goldTime;

	/// <summary>
	/// A template registers itself under its type and hides; CreateWarrior clones it.
	/// </summary>
	void Awake () {
		if (!isTemplate) {
			return;
		}
		// Gandalf has no case, so a Gandalf template would only be hidden.
		switch (WarriorType) {
		case EWarriorType.Horse:
			horseWarrior = this;
			break;
		case EWarriorType.Heavy:
			heavyWarrior = this;
			break;
		case EWarriorType.Sword:
			swordWarrior = this;
			break;
		case EWarriorType.Spearman:
			spearmanWarrior = this;
			break;
		case EWarriorType.Arrow:
			arrowWarrior = this;
			break;
		case EWarriorType.Worker:
			workerWarrior = this;
			break;
		}
		gameObject.SetActive (false);
	}

	void Start () {
		listWarrior.Add (this);
	}

	/// <summary>
	/// A move order comes first; without one, Attack walks to 2 units short of the nearest undead.
	/// </summary>
	void Update () {
		if (hasOrder) {
			transform.position = Vector3.MoveTowards (transform.position, orderPosition, 5f * Time.deltaTime);
			// MoveTowards returns the target itself on the last step, so the distance reaches
			// exactly 0 and the order ends.
			hasOrder = Vector3.Distance (transform.position, orderPosition) > 0;
		} else if (warType == EWarType.Attack) {
			UnDeadWar enemy = Nearest (UnDeadWar.listUnDead, transform.position, float.MaxValue);
			// With no undead left, or one within 2 units, the warrior stays put.
			if (enemy != null && Vector3.Distance (transform.position, enemy.transform.position) > 2f) {
				transform.position = Vector3.MoveTowards (transform.position, enemy.transform.position, 5f * Time.deltaTime);
			}
		}
		if (WarriorType == EWarriorType.Arrow) {
			// The reload keeps counting down while no target is in range, so a target that comes
			// into range can be shot at once.
			fireTime = Fire (this, bowArrow.gameObject, Nearest (UnDeadWar.listUnDead, transform.position, 35f), fireTime);
		}
		if (WarriorType == EWarriorType.Worker) {
			goldTime += Time.deltaTime;
			// Resetting to 0 drops any time past 5 s instead of carrying it over.
			if (goldTime >= 5f) {
				goldTime = 0;
				CanvasUI.canvasUI.AddGold (goldEarningCount);
			}
		}
	}

	/// <summary>
	/// Range shrinks to each closer hit, so the result is the nearest item strictly inside the
	/// starting range. Ties keep the earlier item, and an empty list or nothing in range gives
	/// null. Example: range 35 with items at 40 and 30 picks the one at 30.
	/// </summary>
	public static T Nearest<T> (List<T> list, Vector3 position, float range) where T : MonoBehaviour {
		T nearest = null;
		foreach (T t in list) {
			float distance = Vector3.Distance (position, t.transform.position);
			if (distance < range) {
				range = distance;
				nearest = t;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Shoots a clone of the projectile at the target once a second, at 20 units a second; a missed
	/// one is destroyed after 3 s. Returns the time left before the next shot.
	/// </summary>
	public static float Fire (MonoBehaviour shooter, GameObject projectile, MonoBehaviour target, float reload) {
		reload -= Time.deltaTime;
		if (target == null || reload > 0) {
			return reload;
		}
		GameObject arrow = Instantiate (projectile, shooter.transform.position, projectile.transform.rotation);
		// The clone copies the template's active state, so it is switched on here.
		arrow.SetActive (true);
		arrow.GetComponent<Rigidbody> ().velocity = (target.transform.position - shooter.transform.position).normalized * 20f;
		Destroy (arrow, 3f);
		return 1f;
	}

	public void CreateWarrior (float life) {
		WarriorWar warrior = Instantiate (this, transform.position, transform.rotation);
		// This must be cleared before SetActive. The clone copies the inactive template, so its
		// Awake runs only on activation. With isTemplate still true, it would take over the static
		// slot and hide itself.
		warrior.isTemplate = false;
		warrior.life = life;
		warrior.gameObject.SetActive (true);
	}

	public void damageArrow (int n) {
		life -= 100 * n;
		if (life <= 0) {
			// Dropping the warrior from the list keeps Nearest and the selection helpers from
			// reaching it again.
			listWarrior.Remove (this);
			Destroy (gameObject);
		}
	}

	public void WriteText (string text) {
		GetComponent<TextMesh> ().text = text;
	}

	/// <summary>
	/// Spends one energy to freeze every undead for 5 s.
	/// </summary>
	public void FireMage () {
		Energy--;
		foreach (UnDeadWar u in UnDeadWar.listUnDead) {
			u.frozenTime = 5f;
		}
		// The button stays enabled only while some Gandalf still has energy. From Energy 3, the
		// third cast disables it.
		CanvasUI.canvasUI.SetEnableBtFrozen (listWarrior.Exists (w => w.WarriorType == EWarriorType.Gandalf && w.Energy > 0));
	}

	public void Select () {
		isSelected = true;
	}

	public static void UnSelectAll () {
		foreach (WarriorWar w in listWarrior) {
			w.isSelected = false;
		}
	}

	public static void SelectSameType (WarriorWar warrior) {
		foreach (WarriorWar w in listWarrior) {
			if (w.WarriorType == warrior.WarriorType) {
				w.Select ();
			}
		}
	}

	public static int SelectedWarriorCount () {
		return listWarrior.FindAll (w => w.isSelected).Count;
	}

	public static void SelectByRect (Vector3 screenPosition1, Vector3 screenPosition2) {
		Bounds bounds = CanvasUI.GetViewportBounds (CameraManager.mainCamera, screenPosition1, screenPosition2);
		foreach (WarriorWar w in listWarrior) {
			if (bounds.Contains (CameraManager.mainCamera.WorldToViewportPoint (w.transform.position))) {
				w.Select ();
			}
		}
	}

	/// <summary>
	/// Each selected warrior heads for its own position moved by the drag, its height kept.
	/// </summary>
	public static void MoveSelectedWarrior (Vector3 from, Vector3 to) {
		foreach (WarriorWar w in listWarrior.FindAll (w => w.isSelected)) {
			// The offset keeps the formation: a drag from z -315 to -325 sends a warrior at z -310
			// to -320.
			w.orderPosition = new Vector3 (w.transform.position.x + to.x - from.x, w.transform.position.y, w.transform.position.z + to.z - from.z);
			w.hasOrder = true;
		}
	}

	public static void SetWarType (EWarType type) {
		foreach (WarriorWar w in listWarrior.FindAll (w => w.isSelected)) {
			w.warType = type;
		}
	}

	public static EWarType GetWarType () {
		// With nothing selected, Find returns null and reading warType throws, so call this only
		// with a selection.
		return listWarrior.Find (w => w.isSelected).warType;
	}

	/// <summary>
	/// The list is static and outlives a scene load, so it has to be emptied when the scene
	/// restarts.
	/// </summary>
	public static void ClearAllList () {
		listWarrior.Clear ();
	}
}
