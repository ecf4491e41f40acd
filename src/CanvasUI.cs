/*
 * Runs the battle HUD: it spends gold on new units, shows the attack or defence stance, shows the
 * game-over and victory panels, and turns pointer input into selection, box selection and move
 * orders for WarriorWar units. OnPointerDown stores the press position and raycast hit, OnDrag
 * stretches a guide line from that hit, and OnPointerUp uses the screen distance to treat the
 * gesture as a tap or a drag. A press held for enough frames shows btMove, and the next release
 * then sets the speedZ and moveZ statics on GoogleMobileAdsScript instead of giving orders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class CanvasUI : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {


	private Button btHorse;
	private Button btHeavy;
	private Button btSword;
	private Button btSpearman;
	private Button btArrow;
	private Button btWorker;
	private Text txtGold;
	private Button btRefresh;
	private Button btEndRefresh;
	private GameObject pnlHide;
	private Button btReward;
	private Button btAttack;
	private Button btDefence;
	private Text txtAttack;
	private Text txtDefence;
	private Text txtMove;
	private Text txtTimer;
	private Text txtVictory;
	private Button btUp;
	private Button btDown;
	private Button btMove;
	private Button btFrozen;

	/// <summary>
	/// Starting gold; 40 is the lowest unit price used below, which is why the game-over check in
	/// Update tests for less than 40.
	/// </summary>
	private int goldCount = 500;
	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static CanvasUI canvasUI;
	[SerializeField]
	public AudioClip audioClipGood;
	[SerializeField]
	public AudioClip audioClipInCorrect;

	private AudioSource audioSourceButtonWorker;
	private Scene scene;
	internal const EGameMode gameMode = EGameMode.Hyprid;


	private bool isDead;
	public bool isDown;
	public int moveCount;

	public enum EGameMode{
		Click,
		Direction,
		Hyprid
	}

	public Color color = Color.red;
	private Texture2D pixel;
	/// <summary>
	/// Two presses closer together than this many seconds count as a double click; presses at 3.10
	/// s and 3.30 s (0.20 apart) count, 3.10 s and 3.40 s do not.
	/// </summary>
	private WaitForSeconds doubleClickThreshold = new WaitForSeconds (1f);

	private float catchTime = .25f;

	/// <summary>
	/// Copied into the alpha of color in Awake before the single pixel texture is filled.
	/// </summary>
	public float startAlpha;

	/// <summary>
	/// Every UI element is looked up by its GameObject name, so a renamed or missing object makes
	/// GetComponent fail here before any listener is added.
	/// </summary>
	void Start () {
		scene = SceneManager.GetActiveScene ();
		canvasUI = this;
		btHorse = GameObject.Find ("btHorse").GetComponent<Button> ();
		btHeavy = GameObject.Find ("btHeavy").GetComponent<Button> ();
		btSword = GameObject.Find ("btSword").GetComponent<Button> ();
		btSpearman = GameObject.Find ("btSpearman").GetComponent<Button> ();
		btArrow = GameObject.Find ("btArrow").GetComponent<Button> ();
		btWorker = GameObject.Find ("btWorker").GetComponent<Button> ();
		btRefresh = GameObject.Find ("btRefresh").GetComponent<Button> ();
		btEndRefresh = GameObject.Find ("btEndRefresh").GetComponent<Button> ();
		btReward = GameObject.Find ("btReward").GetComponent<Button> ();
		btAttack = GameObject.Find ("btAttack").GetComponent<Button> ();
		btDefence = GameObject.Find ("btDefence").GetComponent<Button> ();
		btDown = GameObject.Find ("btDown").GetComponent<Button> ();
		btUp = GameObject.Find ("btUp").GetComponent<Button> ();
		btMove = GameObject.Find ("btMove").GetComponent<Button> ();
		btFrozen = GameObject.Find ("btFrozen").GetComponent<Button> ();

		txtGold = GameObject.Find ("txtGold").GetComponent<Text> ();
		txtTimer = GameObject.Find ("txtTimer").GetComponent<Text> ();
		pnlHide = GameObject.Find ("pnlHide");
		txtAttack = GameObject.Find ("txtAttack").GetComponent<Text> ();
		txtDefence = GameObject.Find ("txtDefence").GetComponent<Text> ();
		txtMove = GameObject.Find ("txtMove").GetComponent<Text> ();

		txtVictory = GameObject.Find ("txtVictory").GetComponent<Text> ();

		btEndRefresh.gameObject.SetActive (false);

		btAttack.gameObject.SetActive (false);
		btDefence.gameObject.SetActive (false);
		txtVictory.gameObject.SetActive (false);
		pnlHide.SetActive (false);
		btMove.gameObject.SetActive (false);

		btHorse.onClick.AddListener (TaskOnClickHorse);
		btHeavy.onClick.AddListener (TaskOnClickHeavy);
		btSword.onClick.AddListener (TaskOnClickSword);
		btSpearman.onClick.AddListener (TaskOnClickSpearman);
		btArrow.onClick.AddListener (TaskOnClickArrow);
		btWorker.onClick.AddListener (TaskOnClickWorker);
		btRefresh.onClick.AddListener (TaskOnClickRefresh);
		btEndRefresh.onClick.AddListener (TaskOnClickEndRefresh);
		btAttack.onClick.AddListener (TaskOnAttack);
		btDefence.onClick.AddListener (TaskOnDefence);
		btMove.onClick.AddListener (TaskOnMove);
		btFrozen.onClick.AddListener (TaskOnFrozen);
		btUp.onClick.AddListener (TaskOnUp);
		btDown.onClick.AddListener (TaskOnDown);

		audioSourceButtonWorker = btWorker.GetComponent<AudioSource > ();

		// The reward button stays visible only when the ad script instance exists and reports a
		// loaded video.
		if (GoogleMobileAdsScript.googleMobileAdsScript != null) {
			if (!GoogleMobileAdsScript.googleMobileAdsScript.isLoadedVideo ()) {
				btReward.gameObject.SetActive (false);
			}
		} else {
			btReward.gameObject.SetActive (false);
		}
		btReward.onClick.AddListener (TaskOnClickReward);
	}

	void TaskOnClickReward(){
		GoogleMobileAdsScript.googleMobileAdsScript.RewardVideo ();
	}
	public void SetEnableBtFrozen(bool enable){
		btFrozen.gameObject.SetActive (enable);
	}

	/// <summary>
	/// Spawns the same horse unit as a paid purchase, but without taking gold.
	/// </summary>
	public void OnReward(){
		if (WarriorWar.horseWarrior != null) {
			WarriorWar.horseWarrior.CreateWarrior (1600f);
		}
	}
	/// <summary>
	/// Read and cleared in the same Update that handles it, so each time it is set gives exactly
	/// one reward.
	/// </summary>
	public bool IsRewardEarned{get;set;}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
		// downCount counts frames while the press is held: btMove appears from frame 36, and from
		// frame 70 the count is fixed at 100 so it stops growing. After release, moveCount counts
		// frames while btMove is shown and hides it once the count passes 70. Both counts are per
		// frame, not per second.
		if (isDown) {
			downCount++;
			if (downCount > 35) {
				btMove.gameObject.SetActive(true);
			}
			if (downCount >= 70) {
				downCount = 100;
			}
		} else {
			if (btMove.gameObject.activeSelf) {
				moveCount++;
				if (moveCount > 70) {
					btMove.gameObject.SetActive(false);
					moveCount = 0;
				}
			}
		}
		// The stance buttons are shown only while units are selected, and "V" marks whichever
		// stance WarriorWar reports.
		if (WarriorWar.SelectedWarriorCount () > 0) {
			txtAttack.text = string.Empty;
			txtDefence.text = string.Empty;
			switch (WarriorWar.GetWarType ()) {
			case WarriorWar.EWarType.Attack:
				txtAttack.text = "V";
				break;
			case WarriorWar.EWarType.Defence:
				txtDefence.text = "V";
				break;
			}
			btAttack.gameObject.SetActive (true);
			btDefence.gameObject.SetActive (true);
		} else {
			txtAttack.text = string.Empty;
			txtDefence.text = string.Empty;
			btAttack.gameObject.SetActive (false);
			btDefence.gameObject.SetActive (false);
		}

		if (IsRewardEarned) {
			IsRewardEarned = false;
			btReward.gameObject.SetActive (false);
			OnReward ();
		}

		// isDead makes the game-over branch run once, on the first frame with gold below 40 and no
		// units. If units appear again, the panels are hidden.
		if(!isDead && goldCount < 40 && WarriorWar.listWarrior.Count == 0){
			isDead = true;
			btEndRefresh.gameObject.SetActive (true);
			pnlHide.SetActive (true);
			if (GoogleMobileAdsScript.googleMobileAdsScript != null) {
				GoogleMobileAdsScript.googleMobileAdsScript.GameOver();
			}
		}else if(isDead && WarriorWar.listWarrior.Count >0){
			isDead = false;
			btEndRefresh.gameObject.SetActive (false);
			pnlHide.SetActive (false);
		}
		txtTimer.text = MainFunc.timer/100 + string.Empty;
	}
	public void Victory(){
		btEndRefresh.gameObject.SetActive (true);
		pnlHide.SetActive(true);
		txtVictory.gameObject.SetActive (true);
	}

	/// <summary>
	/// Box selection is skipped while btMove is shown, because drags then scroll instead of select.
	/// </summary>
	public void OnGUI()
	{
		if (btMove.gameObject.activeSelf) {
			return;
		}
		DrawRectangle (new Rect (0, 0, 69, 600), Color.red);
	}

	protected void Awake() {
		scene = SceneManager.GetActiveScene ();
		pixel = new Texture2D (1, 1);
		color.a = startAlpha;
		pixel.SetPixel (0, 0, color);
		pixel.Apply ();
	}


	/// <summary>
	/// Box selection runs only while the pointer is held and only when nothing was selected at the
	/// moment of the press. On every GUI call it draws the box from the press point to the current
	/// mouse and redoes the selection, so units leave the selection as soon as the box shrinks past
	/// them.
	/// </summary>
	void DrawRectangle(Rect position, Color color) {
		if (isDownForRec) {
			if (selectedWarriorCount == 0) {
				Rect rect = GetScreenRect (downMousePos, Input.mousePosition);
				GUI.Box(rect,string.Empty);
				WarriorWar.UnSelectAll ();
				WarriorWar.SelectByRect (downMousePos, Input.mousePosition);
			}
		}
	}


	/// <summary>
	/// The x and y come from CameraManager.mainCamera, while the z span runs from the given
	/// camera's near clip plane to its far clip plane. Min and Max make the corner order
	/// irrelevant.
	/// </summary>
	public static Bounds GetViewportBounds(Camera camera, Vector3 screenPosition1, Vector3 screenPosition2) {
		Vector3 v1 = CameraManager.mainCamera.ScreenToViewportPoint(screenPosition1);
		Vector3 v2 = CameraManager.mainCamera.ScreenToViewportPoint(screenPosition2);
		Vector3 min = Vector3.Min(v1, v2);
		Vector3 max = Vector3.Max(v1, v2);
		min.z = camera.nearClipPlane;
		max.z = camera.farClipPlane;

		Bounds bounds = new Bounds();
		bounds.SetMinMax(min, max);
		return bounds;
	}

	/// <summary>
	/// Screen points have their origin at the bottom left and GUI rectangles at the top left. With
	/// a height of 600, (10,500) and (110,400) become y 100 and 200, so the result is x 10 to 110
	/// and y 100 to 200.
	/// </summary>
	public static Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2) {
		// Move origin from bottom left to top left
		screenPosition1.y = Screen.height - screenPosition1.y;
		screenPosition2.y = Screen.height - screenPosition2.y;
		// Calculate corners
		var topLeft = Vector3.Min(screenPosition1, screenPosition2);
		var bottomRight = Vector3.Max(screenPosition1, screenPosition2);
		// Create Rect
		return Rect.MinMaxRect(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
	}

	public void EnableBtReward(){
		if (btReward != null) {
			btReward.gameObject.SetActive(true);
		}
	}

	void TaskOnMove(){
	}
	/// <summary>
	/// Only the first Gandalf unit in the list that still has energy casts; break stops the rest.
	/// </summary>
	void TaskOnFrozen(){
		foreach (var w in WarriorWar.listWarrior) {
			if (w.Energy > 0 && w.WarriorType == WarriorWar.EWarriorType.Gandalf) {
				w.FireMage ();
				break;
			}
		}
	}

	/// <summary>
	/// Up and Down set speedZ with opposite signs and the same moveZ of 4.
	/// </summary>
	void TaskOnUp(){
		GoogleMobileAdsScript.speedZ = -0.1f;
		GoogleMobileAdsScript.moveZ = 4f;
	}
	void TaskOnDown(){
		GoogleMobileAdsScript.speedZ = 0.1f;
		GoogleMobileAdsScript.moveZ = 4f;
	}
	void TaskOnAttack(){
		WarriorWar.SetWarType (WarriorWar.EWarType.Attack);
	}
	void TaskOnDefence(){
		WarriorWar.SetWarType (WarriorWar.EWarType.Defence);
	}
	/// <summary>
	/// The static unit lists are cleared before the reload because static fields survive a scene
	/// load.
	/// </summary>
	void TaskOnClickRefresh(){
		WarriorWar.ClearAllList ();
		UnDeadWar.ClearAllList ();
		SceneManager.LoadScene (scene.name);
		if (GoogleMobileAdsScript.googleMobileAdsScript != null) {
			GoogleMobileAdsScript.googleMobileAdsScript.GameOver();
		}
	}

	void TaskOnClickEndRefresh(){
		WarriorWar.listWarrior.Clear ();
		UnDeadWar.listUnDead.Clear ();
		SceneManager.LoadScene (scene.name);
	}

	/// <summary>
	/// Each purchase follows the same pattern: nothing happens if the unit template is null, the
	/// price is deducted only if it can be paid, and otherwise the error clip plays on the worker
	/// button's AudioSource.
	/// </summary>
	void TaskOnClickHorse(){
		if (WarriorWar.horseWarrior != null) {
			if (goldCount >= 400) {
				AddGold (-400);
				WarriorWar.horseWarrior.CreateWarrior (1600f);
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}

	void TaskOnClickHeavy(){
		if (WarriorWar.heavyWarrior != null) {
			if (goldCount >= 80) {
				AddGold (-80);
				WarriorWar.heavyWarrior.CreateWarrior (400f);
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}

	void TaskOnClickSword(){
		if (WarriorWar.swordWarrior != null) {
			if (goldCount >= 200) {
				AddGold (-200);
				WarriorWar.swordWarrior.CreateWarrior (800f);
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}

	void TaskOnClickSpearman(){
		if (WarriorWar.spearmanWarrior != null) {
			if (goldCount >= 40) {
				AddGold (-40);
				WarriorWar.spearmanWarrior.CreateWarrior (200f);
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}

	void TaskOnClickArrow(){
		if (WarriorWar.arrowWarrior != null) {
			if (goldCount >= 120) {
				AddGold (-120);
				WarriorWar.arrowWarrior.CreateWarrior (400f);
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}

	/// <summary>
	/// With fewer than 5 workers the purchase adds a worker. Otherwise it raises the
	/// goldEarningCount of the lowest earner by 15, and ties go to the first in list order. With
	/// counts 20, 35 and 20, the first worker goes to 35 and shows "+20".
	/// </summary>
	void TaskOnClickWorker(){
		if (WarriorWar.workerWarrior != null) {
			if (goldCount >= 100) {
				AddGold (-100);
				List<WarriorWar> list = new List<WarriorWar> ();
				foreach (WarriorWar w in WarriorWar.listWarrior) {
					if (w.WarriorType == WarriorWar.EWarriorType.Worker) {
						list.Add (w);
					}
				}
				if (list.Count < 5) {
					WarriorWar.workerWarrior.CreateWarrior (200f);
				}else{
					int min = int.MaxValue;
					WarriorWar addWar = null;
					foreach (WarriorWar w in list) {
						if (w.goldEarningCount < min) {
							min = w.goldEarningCount;
							addWar = w;
						}
					}
					if (addWar != null) {
						addWar.goldEarningCount += 15;
						addWar.WriteText ("+" + (addWar.goldEarningCount-15));
					}
				}
			} else {
				audioSourceButtonWorker.clip = audioClipInCorrect;
				audioSourceButtonWorker.Play ();
			}
		}
	}
	/// <summary>
	/// Callers pass negative amounts to spend. There is no lower bound here, so each purchase
	/// checks the balance before calling.
	/// </summary>
	public void AddGold(int count){
		goldCount += count;
		txtGold.text = "Gold : " + goldCount;
	}

	/// <summary>
	/// The number of selected units is stored at press time, so that OnGUI and OnPointerUp can tell
	/// a press that began with units selected from one that did not.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData) {
		if (Time.time - lastClickTime < catchTime) {
			isDoubleClick = true;
		} else {
			isDoubleClick = false;
		}
		lastClickTime = Time.time;
		downCount = 0;
		moveCount = 0;
		isDown = true;
		isDownForRec = true;
		selectedWarriorCount = WarriorWar.SelectedWarriorCount();
		downMousePos = Input.mousePosition;

		previousHitInfo = new RaycastHit ();
		previoushit = Physics.Raycast (CameraManager.mainCamera.ScreenPointToRay (Input.mousePosition), out previousHitInfo);
		previousDownPoint = new Vector2 (eventData.position.x, eventData.position.y);
		// The guide line starts one unit above the hit point, or at the height of the unit that
		// was hit if it is a WarriorWar or UnDeadWar.
		if (!btMove.gameObject.activeSelf && previoushit && WarriorWar.SelectedWarriorCount () > 0) {
			MonoBehaviour m = previousHitInfo.transform.GetComponent<MonoBehaviour> ();
			float y = (previousHitInfo.point + Vector3.up).y;
			if (m is WarriorWar) {
				y = m.transform.position.y;
			}else if(m is UnDeadWar){
				y = m.transform.position.y;
			}
			CreateLine (previousHitInfo.point, previousHitInfo.point, Color.blue,y);
		}
	}
	/// <summary>
	/// These press-time values are shared by OnPointerDown, OnDrag, OnPointerUp and OnGUI for the
	/// length of one gesture.
	/// </summary>
	private RaycastHit previousHitInfo;
	bool previoushit = false;
	int selectedWarriorCount = 0;
	int downCount = 0;
	Vector3 downMousePos;
	bool isDownForRec = false;

	int clickCount = 0;
	bool isDoubleClick = false;
	float lastClickTime;
	RaycastHit? dragHitInfo = null;


	Vector2? previousDownPoint = null;
	bool hitDrag;
	GameObject previousMyLine = null;
	GameObject previousSphere = null;
	/// <summary>
	/// Less than 40 pixels between press and release counts as a tap. Tapping a unit selects it, or
	/// all units of its type on a double click. Tapping the ground clears the selection. A longer
	/// drag that starts and ends on a hit, with units selected at both press and release, gives a
	/// move order from the press hit point to the release hit point.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData) {
		RaycastHit hit = new RaycastHit ();
		bool hitDrag = Physics.Raycast (CameraManager.mainCamera.ScreenPointToRay (Input.mousePosition), out hit);
		if (previousDownPoint != null) {
			float x = eventData.position.x - previousDownPoint.Value.x;
			float y = eventData.position.y - previousDownPoint.Value.y;
			double s = Math.Sqrt (x * x + y * y);
			if (s < 40) {
				if (!btMove.gameObject.activeSelf && hitDrag) {
					WarriorWar w = hit.transform.GetComponent<WarriorWar> ();
					if (w != null) {
						WarriorWar.UnSelectAll ();
						if (isDoubleClick) {
							WarriorWar.SelectSameType (w);
						} else {
							w.Select ();
						}
					} else {
						if (previoushit && hitDrag && !btMove.gameObject.activeSelf && WarriorWar.SelectedWarriorCount () > 0 && selectedWarriorCount > 0) {
							DrawLine (previousHitInfo.point, hit.point, Color.blue, true);
						}
						WarriorWar.UnSelectAll ();
					}
				} else if (!btMove.gameObject.activeSelf) {
					WarriorWar.UnSelectAll ();
				}
			} else {
				if (!btMove.gameObject.activeSelf) {
					if (hitDrag) {
						if (previoushit && hitDrag && WarriorWar.SelectedWarriorCount () > 0 && selectedWarriorCount > 0) {
							DrawLine (previousHitInfo.point, hit.point, Color.blue, true);
							WarriorWar.MoveSelectedWarrior (previousHitInfo.point, hit.point);
						}
					} else {
						WarriorWar.UnSelectAll ();
					}
				}
			}
		}
		// The line, its material and the sphere are destroyed after 0.2 seconds, so the final line
		// stays visible briefly. The fields are cleared at once so the next press starts fresh.
		if (previousMyLine != null) {
			Destroy (previousMyLine.GetComponent<LineRenderer> ().material,0.2f);
		}
		Destroy (previousMyLine,0.2f);
		Destroy (previousSphere,0.2f);
		previousMyLine = null;
		previousSphere = null;
		previoushit = false;
		// In move mode, the z distance between the press and release hits sets the scroll. A press
		// at z 10 and a release at z -20 give 30, so speedZ is 1 and moveZ is 30.
		if (btMove.gameObject.activeSelf) {
			float z = (previousHitInfo.point.z - hit.point.z);
			GoogleMobileAdsScript.speedZ = z/30f;
			GoogleMobileAdsScript.moveZ = Mathf.Abs (z);
		}
		dragHitInfo = null;
		isDown = false;
		isDownForRec = false;
	}


	/// <summary>
	/// previousDownPoint.Value requires OnPointerDown to have run first. Once the pointer moves
	/// more than 15 pixels, the press stops counting as a hold, so btMove will not appear from this
	/// gesture.
	/// </summary>
	public void OnDrag(PointerEventData eventData) {

		RaycastHit hit = new RaycastHit ();
		hitDrag = Physics.Raycast (CameraManager.mainCamera.ScreenPointToRay (Input.mousePosition), out hit);
		dragHitInfo = hit;
		float fx = eventData.position.x - previousDownPoint.Value.x;
		float fy = eventData.position.y - previousDownPoint.Value.y;
		double s = Math.Sqrt (fx * fx + fy * fy);
		if (s >15) {
			isDown = false;
			downCount = 0;
			if (!btMove.gameObject.activeSelf && previoushit && hitDrag && WarriorWar.SelectedWarriorCount () > 0) {
				DrawLine (previousHitInfo.point, hit.point, Color.blue,false);
			}
		}
	}


	/// <summary>
	/// Clones the SphereDirect marker at the start point at height y, then creates a 0.1-wide
	/// LineRenderer that DrawLine later moves.
	/// </summary>
	private void CreateLine(Vector3 start,Vector3 end,Color color,float y){
		previousSphere = GameObject.Instantiate (SphereDirect.sphereDirect.gameObject,new Vector3 (start.x, y, start.z),SphereDirect.sphereDirect.transform.rotation);
		previousSphere.SetActive (true);
		previousMyLine = new GameObject();
		previousMyLine.transform.position = new Vector3 (start.x, y, start.z);
		previousMyLine.AddComponent<LineRenderer>();
		LineRenderer lr = previousMyLine.GetComponent<LineRenderer>();
		lr.material.color = Color.blue;
		lr.startColor = color;
		lr.endColor = color;
		lr.startWidth =  0.1f;
		lr.endWidth = 0.1f;
		lr.SetPosition (0, start);
		lr.SetPosition(1, end);
	}

	/// <summary>
	/// Only moves the existing line and never creates one, so nothing is drawn unless CreateLine
	/// ran at press time. The sphere is rescaled only during a drag, not at release.
	/// </summary>
	private void DrawLine(Vector3 start ,Vector3 end,Color color,bool isUp){
		if (previousSphere != null && !isUp) {
			previousSphere.GetComponent<SphereDirect> ().SetScale ();
		}
		if (previousMyLine != null) {
			LineRenderer lr = previousMyLine.GetComponent<LineRenderer>();
			lr.startColor = color;
			lr.endColor = color;
			lr.startWidth =  0.1f;
			lr.endWidth = 0.1f;
			lr.SetPosition (0, start);
			lr.SetPosition(1, end);
		}
	}
}
