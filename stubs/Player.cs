// The console player: stands in for the Unity host. It builds the scene "Main", routes typed
// clicks, pointer events and keys to the scripts, and runs one frame after each command.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Player {

	public static void Main () {
		Begin ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (Run (line));
		}
	}

	public static void Begin () {
		Application.quit = false;
		Engine.build = Build;
		SceneManager.LoadScene ("Main");
		Engine.Frame ();
	}

	public static string Run (string command) {
		string[] a = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string output = string.Empty;
		switch (a.FirstOrDefault ()) {
		case "click":
			GameObject.Find (a[1])?.GetComponent<Button> ()?.onClick.Invoke ();
			break;
		case "down":
		case "drag":
		case "up":
			Input.mousePosition = new Vector3 (float.Parse (a[2]), float.Parse (a[3]), 0);
			PointerEventData e = new PointerEventData { position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y) };
			// Every component of the named object gets the event, unlike Unity's event system,
			// which sends it to the handler found by a raycast under the pointer.
			foreach (Component c in GameObject.Find (a[1]).components.ToList ()) {
				if (a[0] == "down" && c is IPointerDownHandler down) {
					down.OnPointerDown (e);
				} else if (a[0] == "drag" && c is IDragHandler drag) {
					drag.OnDrag (e);
				} else if (a[0] == "up" && c is IPointerUpHandler up) {
					up.OnPointerUp (e);
				}
			}
			break;
		case "key":
			Input.keys.Add (Enum.Parse<KeyCode> (a[1], true));
			break;
		case "wait":
			// Unlike Unity, frames advance only here and after each command, so 'wait n' gives n
			// frames counting the Frame below.
			for (int i = 1; i < int.Parse (a[1]); i++) {
				Engine.Frame ();
			}
			break;
		case "show":
			output = Show ();
			break;
		default:
			return "unknown command: " + command + "\n";
		}
		Engine.Frame ();
		return output;
	}

	static string Show () {
		Func<string, string> text = name => GameObject.Find (name)?.GetComponent<Text> ().text;
		Func<Vector3, string> at = p => "x " + p.x.ToString ("0.##") + " z " + p.z.ToString ("0.##");
		string s = text ("txtGold") + ", timer " + text ("txtTimer") + "\nactive:";
		foreach (GameObject o in Engine.objects.Where (o => o.activeSelf && (o.GetComponent<Button> () != null || o.name == "pnlHide" || o.name == "txtVictory"))) {
			s += " " + o.name;
		}
		s += "\nV attack '" + text ("txtAttack") + "' defence '" + text ("txtDefence") + "'\n";
		s += "camera " + CameraManager.mainCamera.gameObject.name + " z " + CameraManager.mainCamera.transform.position.z.ToString ("0.##") + "\n";
		foreach (WarriorWar w in WarriorWar.listWarrior) {
			s += "warrior " + w.WarriorType + " " + at (w.transform.position) + " life " + w.life + " " + w.warType + (w.isSelected ? " selected " : " ") + w.GetComponent<TextMesh> ().text + "\n";
		}
		foreach (UnDeadWar u in UnDeadWar.listUnDead) {
			s += "undead " + at (u.transform.position) + " life " + u.life + (u.frozenTime > 0 ? " frozen" : string.Empty) + "\n";
		}
		foreach (GameObject o in Engine.objects.Where (o => o.activeSelf)) {
			LineRenderer line = o.GetComponent<LineRenderer> ();
			if (line != null) {
				s += "line from " + at (line.positions[0]) + " to " + at (line.positions[1]) + "\n";
			}
			if (o.GetComponent<SphereDirect> () != null) {
				s += "sphere " + at (o.transform.position) + " scale " + o.transform.localScale.x + "\n";
			}
		}
		if (GUI.box is Rect r) {
			s += "box x " + r.x + " y " + r.y + " width " + r.width + " height " + r.height + "\n";
		}
		return s + "last sound " + AudioSource.lastPlayed?.name + "\n";
	}

	// The scene "Main": cameras, HUD, templates, the Gandalf and three undead.
	static void Build (string scene) {
		Make ("Ground", 0, 0, 0).AddComponent<Collider> ().size = new Vector3 (10000, 0, 10000);
		Camera camera1 = Make ("Camera1", 0, 50, -300).AddComponent<Camera> ();
		Camera camera2 = Make ("Camera2", 0, 80, -300).AddComponent<Camera> ();
		camera2.enabled = false;
		CameraManager cameraManager = Make ("btCamera", 0, 0, 0).AddComponent<CameraManager> ();
		cameraManager.camera1 = camera1;
		cameraManager.camera2 = camera2;
		CanvasUI canvas = Make ("Canvas", 0, 0, 0).AddComponent<CanvasUI> ();
		canvas.audioClipGood = new AudioClip { name = "good" };
		canvas.audioClipInCorrect = new AudioClip { name = "incorrect" };
		foreach (string name in "btHorse btHeavy btSword btSpearman btArrow btWorker btRefresh btEndRefresh btReward btAttack btDefence btDown btUp btMove btFrozen".Split (' ')) {
			Make (name, 0, 0, 0).AddComponent<Button> ();
		}
		GameObject.Find ("btWorker").AddComponent<AudioSource> ();
		GameObject.Find ("btDown").AddComponent<DownButton> ();
		foreach (string name in "txtGold txtTimer txtAttack txtDefence txtMove txtVictory".Split (' ')) {
			Make (name, 0, 0, 0).AddComponent<Text> ();
		}
		GameObject.Find ("txtGold").GetComponent<Text> ().text = "Gold : 500";
		Make ("pnlHide", 0, 0, 0);
		Make ("MainFunc", 0, 0, 0).AddComponent<MainFunc> ();
		Make ("GoogleMobileAds", 0, 0, 0).AddComponent<GoogleMobileAdsScript> ();
		Make ("Sphere", 0, 0, 0).AddComponent<SphereDirect> ().transform.localScale = new Vector3 (2, 2, 2);
		Bow bow = Projectile ("Bow").AddComponent<Bow> ();
		BowArrow bowArrow = Projectile ("BowArrow").AddComponent<BowArrow> ();
		for (WarriorWar.EWarriorType type = WarriorWar.EWarriorType.Horse; type <= WarriorWar.EWarriorType.Gandalf; type++) {
			bool template = type != WarriorWar.EWarriorType.Gandalf;
			GameObject go = Make (type.ToString (), template ? 0 : 5, 0.5f, template ? -315 : -325);
			WarriorWar w = go.AddComponent<WarriorWar> ();
			go.AddComponent<Collider> ();
			go.AddComponent<TextMesh> ();
			w.WarriorType = type;
			w.isTemplate = template;
			w.bowArrow = bowArrow;
			if (!template) {
				w.life = 1000;
				w.Energy = 3;
			}
		}
		for (int x = -10; x <= 10; x += 10) {
			GameObject undead = Make ("UnDead", x, 0.5f, -285);
			undead.AddComponent<UnDeadWar> ().bow = bow;
			undead.AddComponent<Collider> ();
		}
	}

	static GameObject Projectile (string name) {
		GameObject go = Make (name, 0, 0.5f, 0);
		go.AddComponent<Rigidbody> ();
		go.AddComponent<Collider> ().size = new Vector3 (0.5f, 0.5f, 0.5f);
		go.SetActive (false);
		return go;
	}

	static GameObject Make (string name, float x, float y, float z) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}
}
