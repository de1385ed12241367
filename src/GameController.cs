/*
 * Starts, runs and ends a run in the game scene. Start sets up the power-ups, clothing, powers,
 * health and weapon, lays the town's first street and starts the run. Entering a street's final
 * turn builds the next street and marks the turn, so leaving it returns the street behind to the
 * pools. A chapter's road has a limited length; reaching its end reaches the chapter's safe zone.
 * Every kill is counted and pays its coin reward into coinsThisRun. When health runs out or the
 * road's end is reached the run stops, its results go to the missions, the coins, the record and
 * the points as experience are saved and the run summary popup is shown; its again button replays
 * for one energy and its next button returns to the menu. In the tutorial the hints of the powers
 * and of the summary are shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	public static GameController instance;

	public GSWeapon weapon;

	public GSHealth health;

	public GSPowerupManager powerupManager;

	public GSClothing clothing;

	public GSSpecialPowers specialPowers;

	public ZombieSpawner zombieSpawner;

	public TownBuilder townBuilder;

	public Town town;

	public GSPopupRunTasksSummary popupRunTasksSummary;

	/// <summary>
	/// A run without a selected chapter, as the menu's survival play starts it.
	/// </summary>
	public bool survivalMode;

	/// <summary>
	/// Coins earned in this run and not yet given to the player; the weapon may spend them on ammo.
	/// </summary>
	public int coinsThisRun;

	public float coinsMultiplier = 1f;

	private int multipliedCoinsThisRun;

	private int zombiesKilled;

	private int coinsCollected;

	private bool running;

	private float runStartTime;

	void Awake() {
		instance = this;
		survivalMode = DWChapters.selectedChapter == null;
		TutorialManager.currentState = !survivalMode && DWChapters.selectedChapter.ID == DWChapters.TUTORIAL_ID ? TutorialState.InProgress : TutorialState.Finished;
		TurnRoadSegment.EnteredEvent += OnTurnEntered;
		TurnRoadSegment.FinalTurnExitedEvent += OnFinalTurnExited;
		DWEnemy.ZombieKilledEvent += OnZombieKilled;
	}

	void OnDestroy() {
		TurnRoadSegment.EnteredEvent -= OnTurnEntered;
		TurnRoadSegment.FinalTurnExitedEvent -= OnFinalTurnExited;
		DWEnemy.ZombieKilledEvent -= OnZombieKilled;
	}

	void Start() {
		// The weapon's stats read the other bonuses, so it is set up last.
		powerupManager.Setup();
		clothing.Setup();
		specialPowers.Setup();
		health.Setup();
		weapon.SetTryMode(TryModeInfo.tryModeActive);
		weapon.Setup();

		townBuilder.limitedLengthMode = !survivalMode;
		townBuilder.Init(town);
		townBuilder.BuildFirstStreet();
		townBuilder.RunStarted();

		running = true;
		runStartTime = Time.time;
		weapon.SetRunning(true);
		specialPowers.SetRunning(true);
		PlayerControl.instance.SetRunning(true);
	}

	/// <summary>
	/// In the tutorial, whenever no hint is on screen, the current step's hint is shown: the three
	/// powers in turn while running, and the finish hint once the summary shows its next button.
	/// </summary>
	void Update() {
		GSTutorialController tutorial = GSTutorialController.instance;
		GSTutorialController.TutorialStep step = tutorial.GetCurrentStep();
		if (TutorialManager.currentState != TutorialState.InProgress || tutorial.IsTutorialActive())
			return;
		if (running && step >= GSTutorialController.TutorialStep.ClickSpecialPowerFly && step <= GSTutorialController.TutorialStep.ClickSpecialPowerStun)
			tutorial.PlayTutorial(step, null);
		else if (!running && popupRunTasksSummary.buttonNext.activeSelf)
			tutorial.PlayTutorial(GSTutorialController.TutorialStep.ClickFinishChapter, popupRunTasksSummary.buttonNext);
	}

	void OnTurnEntered(TurnRoadSegment turn) {
		turn.shouldCleanAfterItself = true;
		townBuilder.BuildStreetFrom(turn.GetNextSegmentAnchor(), GameParams.GetRandomStreetLength());
	}

	void OnFinalTurnExited() {
		townBuilder.CleanupLastStreet();
	}

	void OnZombieKilled(DWEnemy enemy) {
		if (!running)
			return;
		zombiesKilled++;
		GSReward reward = enemy.GetReward();
		if (reward.rewardType == GSRewardType.Coins) {
			coinsThisRun += reward.amountOrId;
			coinsCollected += reward.amountOrId;
			UpdateCoins();
		}
	}

	/// <summary>
	/// Applies changed power bonuses to the weapon.
	/// </summary>
	public void RecountGameParameters() {
		weapon.SetWeaponsStats();
	}

	/// <summary>
	/// Active powers scale the damage, down to none; the run ends when health reaches zero.
	/// </summary>
	public void DamagePlayer(float damage) {
		if (!running)
			return;
		health.Damage(damage * specialPowers.damageReductionMultiplier);
		if (health.health <= 0f) {
			weapon.soundManager.PlayDeathSound();
			EndRun();
		}
	}

	public void RoadEndReached() {
		DWChapters.selectedChapter.SetSafeZoneReached();
		EndRun();
	}

	public int GetZombiesKilled() {
		return zombiesKilled;
	}

	/// <summary>
	/// Coins collected in this run, the ones spent on ammo since included.
	/// </summary>
	public int GetCoinsCollected() {
		return coinsCollected;
	}

	public int GetMultipliedCoinsThisRun() {
		return multipliedCoinsThisRun;
	}

	/// <summary>
	/// Recounts the multiplied coins after coinsThisRun has changed.
	/// </summary>
	public void UpdateCoins() {
		multipliedCoinsThisRun = Mathf.RoundToInt(coinsThisRun * coinsMultiplier);
	}

	void EndRun() {
		running = false;
		weapon.SetRunning(false);
		specialPowers.SetRunning(false);
		PlayerControl.instance.SetRunning(false);

		if (DWChapters.selectedChapter != null)
			DWChapters.selectedChapter.UpdateMissions(0);
		PlayerInfo.AddCoins(multipliedCoinsThisRun);
		RunData runData = new RunData(zombiesKilled, multipliedCoinsThisRun, (int)PlayerControl.instance.distance, 0, false, false, 0, 0, 0, 0, (int)(Time.time - runStartTime));
		Stats.AddRunResults(runData);
		PlayerInfo.AddXP(runData.Points);
		PlayerInfo.Save();

		popupRunTasksSummary.gameObject.SetActive(true);
		GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickNextPanel, popupRunTasksSummary.gameObject);
	}

	/// <summary>
	/// The summary's again button: another run for one energy.
	/// </summary>
	public void AgainClick() {
		if (DWEnergyManager.TryUseEnergy(1))
			SceneManager.LoadScene("Game");
	}

	/// <summary>
	/// The summary's next button.
	/// </summary>
	public void NextClick() {
		SceneManager.LoadScene("Menu");
	}
}
