/*
 * Plays the game through Player.Run commands and checks the statics, HUD texts and console output
 * the scripts leave. The static lists and scroll values outlive each scene, so the constructor
 * empties them before building a fresh one; the static state is also why parallel runs are off.
 * Screen points map through Camera1 at x 0 z -300 at 10 px a unit, so (400, 150) lands at x 0 z
 * -315, where recruits appear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Type = WarriorWar.EWarriorType;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays a fresh scene "Main" through the player's commands.
public class GameTests {

	/// <summary>
	/// Receives Console output, where each shown ad prints one line.
	/// </summary>
	StringWriter console = new StringWriter ();

	public GameTests () {
		WarriorWar.ClearAllList ();
		UnDeadWar.ClearAllList ();
		GoogleMobileAdsScript.speedZ = GoogleMobileAdsScript.moveZ = 0;
		Console.SetOut (console);
		Player.Begin ();
	}

	void Run (params string[] commands) {
		foreach (string command in commands) {
			console.Write (Player.Run (command));
		}
	}

	static string Text (string name) { return GameObject.Find (name).GetComponent<UnityEngine.UI.Text> ().text; }
	static bool Active (string name) { return GameObject.Find (name) != null; }
	static WarriorWar[] Of (Type type) { return WarriorWar.listWarrior.Where (w => w.WarriorType == type).ToArray (); }
	static int Selected () { return WarriorWar.SelectedWarriorCount (); }
	/// <summary>
	/// Only active objects count, which leaves out the inactive projectile templates.
	/// </summary>
	static int Flying<T> () { return Engine.objects.Count (o => o.activeSelf && o.GetComponent<T> () != null); }
	static float Z (string camera) { return GameObject.Find (camera).transform.position.z; }

	[Fact]
	public void RecruitingChargesEachPriceAndTooLittleGoldOnlyPlaysTheErrorSound () {
		CanvasUI.canvasUI.AddGold (440);
		// 500 plus 440 is exactly the six prices, so the seventh purchase finds 0 gold.
		int gold = 940;
		int[] prices = { 400, 80, 200, 40, 120, 100 };
		string[] buttons = { "btHorse", "btHeavy", "btSword", "btSpearman", "btArrow", "btWorker" };
		for (int i = 0; i < 6; i++) {
			Run ("click " + buttons[i]);
			gold -= prices[i];
			Assert.Equal ("Gold : " + gold, Text ("txtGold"));
			// The buttons are listed in EWarriorType order, so the cast names the expected type.
			Assert.Equal ((Type) i, WarriorWar.listWarrior.Last ().WarriorType);
		}
		Run ("click btSpearman");
		Assert.Equal ("Gold : 0", Text ("txtGold"));
		Assert.Equal (7, WarriorWar.listWarrior.Count);
		Assert.Equal ("incorrect", AudioSource.lastPlayed.name);
	}

	[Fact]
	public void WorkersStopAtFiveThenTheLowestEarnerGetsFifteenAndWorkersEarnGold () {
		CanvasUI.canvasUI.AddGold (100);
		Run ("click btFrozen", "click btWorker", "click btWorker", "click btWorker", "click btWorker", "click btWorker", "click btWorker");
		WarriorWar[] workers = Of (Type.Worker);
		Assert.Equal (5, workers.Length);
		Assert.Equal (new [] { 35, 20, 20, 20, 20 }, workers.Select (w => w.goldEarningCount));
		Assert.Equal ("+20", workers[0].GetComponent<TextMesh> ().text);
		Run ("wait 300");
		Assert.Equal ("Gold : 115", Text ("txtGold"));
	}

	[Fact]
	public void TapSelectsDoubleTapSelectsTheTypeGroundTapUnselectsAndABoxSelects () {
		// The raycast keeps the first of the equal box tops at x 0 z -315, the first spearman, so
		// one tap selects one warrior.
		Run ("wait 20", "click btSpearman", "click btSpearman", "click btHeavy", "down Canvas 400 150", "up Canvas 400 150");
		Assert.Equal (1, Selected ());
		Run ("down Canvas 400 150", "up Canvas 400 150");
		Assert.True (Of (Type.Spearman).All (w => w.isSelected) && Selected () == 2);
		// (100, 500) lands on bare ground at x -30 z -280.
		Run ("wait 20", "down Canvas 100 500", "up Canvas 100 500");
		Assert.Equal (0, Selected ());
		Run ("wait 20", "down Canvas 300 100", "drag Canvas 500 200");
		// GUI rectangles count y from the top, so screen y 200 becomes 600 - 200 = 400.
		Assert.Contains ("box x 300 y 400 width 200 height 100", Player.Run ("show"));
		Run ("up Canvas 500 200");
		// The three recruits map to viewport (0.5, 0.25), inside the dragged 0.375..0.625 by
		// 0.17..0.33 in x and y. The Gandalf, at about (0.56, 0.08), is outside.
		Assert.Equal (3, Selected ());
	}

	[Fact]
	public void DragFromTheSelectionDrawsTheLineAndSphereAndMovesTheWarriors () {
		Run ("click btHorse", "down Canvas 400 150", "up Canvas 400 150", "down Canvas 400 150", "drag Canvas 400 100");
		string shown = Player.Run ("show");
		// The drag point (400, 100) maps to z -300 + (100 - 300) / 10 = -320.
		Assert.Contains ("line from x 0 z -315 to x 0 z -320", shown);
		Assert.Contains ("sphere x 0 z -315 scale 1", shown);
		Material material = Engine.objects.Select (o => o.GetComponent<LineRenderer> ()).First (l => l != null).material;
		Run ("up Canvas 400 50", "wait 130");
		// Releasing at (400, 50) orders z -325. Ten units at 5 a second take 120 frames, within
		// the 131 run here.
		Assert.Equal (-325, Of (Type.Horse)[0].transform.position.z, 3);
		Assert.True (material == null);
	}

	[Fact]
	public void StanceButtonsShowWithASelectionAndTheMarkFollowsIt () {
		Assert.False (Active ("btAttack") || Active ("btDefence"));
		// (450, 50) maps to x 5 z -325, the Gandalf.
		Run ("down Canvas 450 50", "up Canvas 450 50");
		Assert.True (Active ("btAttack") && Active ("btDefence"));
		Assert.Equal ("V", Text ("txtDefence"));
		Run ("click btAttack", "wait 60");
		Assert.Equal ("V", Text ("txtAttack"));
		Assert.Equal ("", Text ("txtDefence"));
		// Nearest picks the undead at x 0: about 40.3 away, tied with x 10 but earlier in the
		// list. Sixty-one frames at 5 a second bring the Gandalf about 5 units closer, past -321.
		Assert.True (Of (Type.Gandalf)[0].transform.position.z > -321);
	}

	[Fact]
	public void FreezeStopsTheUndeadShootingAndHidesWhenNoEnergyIsLeft () {
		// The 5 s freeze lasts 300 frames, so the 252 frames run here pass without an undead shot.
		Run ("click btFrozen", "click btHorse", "wait 250");
		Assert.Equal (1600, Of (Type.Horse)[0].life);
		Assert.Equal (0, Flying<Bow> ());
		Assert.Equal (2, Of (Type.Gandalf)[0].Energy);
		Run ("click btFrozen", "click btFrozen");
		Assert.Equal (0, Of (Type.Gandalf)[0].Energy);
		Assert.False (Active ("btFrozen"));
	}

	[Fact]
	public void RewardedVideoGrantsOneHorseForFreeAndHidesItsButton () {
		Assert.True (Active ("btReward"));
		// Show reports the reward at once, so one frame after the click is expected to grant the
		// horse.
		Run ("click btReward", "wait 1");
		Assert.Single (Of (Type.Horse));
		Assert.Equal ("Gold : 500", Text ("txtGold"));
		Assert.False (Active ("btReward"));
		Assert.Contains ("[ad] rewarded video shown", console.ToString ());
	}

	[Fact]
	public void GameOverShowsTheEndPanelAndAdOnceAndANewWarriorReopensPlay () {
		Run ("click btHorse", "click btHeavy");
		// The copy is needed because damageArrow removes each dead warrior from listWarrior. 2000
		// damage also kills the Gandalf's 1000 life.
		WarriorWar.listWarrior.ToList ().ForEach (w => w.damageArrow (20));
		Run ("wait 3");
		Assert.True (Active ("pnlHide") && Active ("btEndRefresh"));
		// Counts the matching console lines, so the interstitial is shown once.
		Assert.Single (console.ToString ().Split ('\n'), "[ad] interstitial shown");
		Run ("click btReward", "wait 1");
		Assert.False (Active ("pnlHide") || Active ("btEndRefresh"));
		// With the static ad reference cleared, the second game over must still show the end
		// panel.
		GoogleMobileAdsScript.googleMobileAdsScript = null;
		Of (Type.Horse)[0].damageArrow (20);
		Run ("wait 3");
		Assert.True (Active ("pnlHide") && Active ("btEndRefresh"));
		Run ("click btRefresh");
		Assert.Equal ("Gold : 500", Text ("txtGold"));
	}

	[Fact]
	public void TheLastUndeadToDieShowsVictory () {
		UnDeadWar[] undead = UnDeadWar.listUnDead.ToArray ();
		// Three arrows take all 300 life, so these two die at once and the third undead keeps 100.
		undead[0].damageArrow (3);
		undead[1].damageArrow (3);
		undead[2].damageArrow (2);
		Run ("wait 1");
		Assert.False (Active ("txtVictory"));
		undead[2].damageArrow (1);
		// No frame is run: Victory is called inside the last damageArrow.
		Assert.True (Active ("txtVictory") && Active ("pnlHide"));
	}

	[Fact]
	public void BothRefreshButtonsReloadTheSceneWithTheListsEmptied () {
		Run ("click btHorse", "click btRefresh");
		// The reload happens in the Frame that Run calls after the click, so the new scene is
		// already built here.
		Assert.Equal ("Gold : 500", Text ("txtGold"));
		Assert.Equal (new [] { Type.Gandalf }, WarriorWar.listWarrior.Select (w => w.WarriorType));
		Assert.Equal (3, UnDeadWar.listUnDead.Count);
		Assert.Contains ("[ad] interstitial shown", console.ToString ());
		UnDeadWar.listUnDead.ToList ().ForEach (u => u.damageArrow (3));
		Run ("click btEndRefresh");
		Assert.False (Active ("txtVictory"));
		Assert.Equal (3, UnDeadWar.listUnDead.Count);
		Assert.Single (WarriorWar.listWarrior);
	}

	[Fact]
	public void TimerShowsWholeSeconds () {
		Run ("wait 150");
		// Counting Begin's frame, 151 frames of 1/60 s give a timer of 251 hundredths, expected to
		// show as 2.
		Assert.Equal ("2", Text ("txtTimer"));
	}

	[Fact]
	public void CameraButtonSwapsTheCamerasThatMoveTogetherWithinTheLimits () {
		Run ("down btCamera 400 300", "up btCamera 400 300");
		Assert.True (CameraManager.mainCamera.enabled && !GameObject.Find ("Camera1").GetComponent<Camera> ().enabled);
		Assert.Same (GameObject.Find ("Camera2").GetComponent<Camera> (), CameraManager.mainCamera);
		Run ("down btDown 0 0", "wait 200", "up btDown 0 0");
		Assert.Equal (-263.5f, Z ("Camera1"));
		Assert.Equal (-263.5f, Z ("Camera2"));
		CameraManager.TranslateCameras (new Vector3 (0, 0, -100));
		Assert.Equal (-335.7f, Z ("Camera1"));
		Assert.Equal (-335.7f, Z ("Camera2"));
		Run ("down btCamera 400 300");
		Assert.Same (GameObject.Find ("Camera1").GetComponent<Camera> (), CameraManager.mainCamera);
	}

	[Fact]
	public void ButtonsHoldingAndALongPressThenDragScrollTheCameras () {
		Run ("click btDown", "wait 50");
		Assert.Equal (-296, Z ("Camera1"), 0);
		Run ("click btUp", "wait 50");
		Assert.Equal (-300, Z ("Camera1"), 0);
		Run ("down btDown 0 0", "wait 10", "up btDown 0 0", "wait 10");
		Assert.Equal (-298.24, Z ("Camera1"), 2);
		Run ("down Canvas 400 300", "wait 40");
		Assert.True (Active ("btMove"));
		Run ("drag Canvas 400 0", "up Canvas 400 0", "wait 40");
		Assert.Equal (-268.24, Z ("Camera1"), 2);
	}

	[Fact]
	public void ArrowsTakeOneArrowOfLifeFromTheOtherSideAndVanish () {
		// Every undead is within 35 of the archer at x 0 z -315 (30 and about 31.6), while the
		// Gandalf, over 40 away, is out of their range. The archer aims at the nearest one, the
		// middle undead at 30.
		Run ("click btArrow", "wait 120");
		Assert.Equal (100, Of (Type.Arrow)[0].life);
		Assert.Equal (new [] { 300f, 200f, 300f }, UnDeadWar.listUnDead.Select (u => u.life));
		Assert.Equal (3, Flying<Bow> ());
		Assert.Equal (1, Flying<BowArrow> ());
	}

	[Fact]
	public void EscapeQuitsThePlayer () {
		// Enum.Parse ignores case, so 'escape' reads as KeyCode.Escape. Once quit is set in that
		// key's frame, Main stops before reading 'show', leaving the console empty.
		Console.SetIn (new StringReader ("key escape\nshow\n"));
		Player.Main ();
		Assert.Equal ("", console.ToString ());
	}
}
