/*
 * Puts pooled mutants on the road ahead of the player and keeps the list of the living ones. Each
 * new street brings a wave of mutantsPerStreet; in a chapter's limited-length level every street's
 * wave is all of the level's mutants still to come, so that the level holds exactly levelMutants
 * and none is lost at a street's end. Once the run has started, every spawnInterval
 * seconds one of the wave is placed on a free spawnable anchor of a road piece that lies ahead on
 * the player's line, under the town's spawnables anchor so it moves with the road. In a limited
 * level the mutants come along the road, at most one on each road piece, so that the level's road
 * (one piece for each mutant still to come) and its mutants run out together. The weapons
 * take their targets from here, nearest first, each at most once per shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieSpawner : MonoBehaviour {

	public static ZombieSpawner instance;

	public static List<DWEnemy> ZombiList = new List<DWEnemy>();

	public ZombiContener zombiContener;

	public GSMutantMovement mutantMovement;

	public int mutantsPerStreet = 4;

	/// <summary>
	/// Mutants a limited-length level holds; the level needs one road piece for each still to come.
	/// </summary>
	public int levelMutants = 20;

	public float spawnInterval = 0.5f;

	public float minSpawnDistance = 40f;

	public float maxSpawnDistance = 100f;

	/// <summary>
	/// Largest sideways distance of an anchor from the player's line.
	/// </summary>
	public float lineWidth = 8f;

	private Transform spawnParent;
	private Transform player;
	private bool running;
	private bool limitedLevel;
	private int streetMutants;
	private int spawnedMutants;
	private float spawnTimer;
	private List<Transform> usedAnchors = new List<Transform>();
	private List<DWEnemy> targetedZombies = new List<DWEnemy>();

	/// <summary>
	/// The living mutants, as the punch stuns them.
	/// </summary>
	public List<DWEnemy> ZombieBodyAnchor {
		get { return ZombiList; }
	}

	void Awake() {
		instance = this;
	}

	public void Init(Transform spawnablesAnchor) {
		spawnParent = spawnablesAnchor;
		ZombiList.Clear();
	}

	public void RunStarted() {
		player = PlayerControl.instance.transform;
		running = true;
	}

	public void ChangeStreet() {
		limitedLevel = !GameController.instance.survivalMode && TutorialManager.currentState != TutorialState.InProgress;
		streetMutants = limitedLevel ? levelMutants - spawnedMutants : mutantsPerStreet;
		usedAnchors.Clear();
	}

	public int CountRequiredSegments() {
		return levelMutants - spawnedMutants;
	}

	void Update() {
		if (!running || streetMutants <= 0)
			return;
		spawnTimer -= Time.deltaTime;
		if (spawnTimer > 0f)
			return;
		spawnTimer = spawnInterval;
		foreach (RoadSegment segment in FindObjectsOfType(typeof(RoadSegment)) as RoadSegment[]) {
			if (limitedLevel && System.Array.Exists(segment.spawnableAnchors, usedAnchors.Contains))
				continue;
			foreach (Transform anchor in segment.spawnableAnchors) {
				Vector3 offset = anchor.position - player.position;
				if (!usedAnchors.Contains(anchor) && offset.z > minSpawnDistance && offset.z < maxSpawnDistance && Mathf.Abs(offset.x) < lineWidth) {
					Spawn(anchor);
					return;
				}
			}
		}
	}

	void Spawn(Transform anchor) {
		DWEnemy enemy = zombiContener.GetZombi();
		if (enemy == null)
			return;
		usedAnchors.Add(anchor);
		streetMutants--;
		spawnedMutants++;
		enemy.transform.parent = spawnParent;
		enemy.transform.position = anchor.position;
		((ZombiChildren)enemy).mother = mutantMovement;
		mutantMovement.ModifyChildrenCount(1);
		enemy.Init(0, player);
		ZombiList.Add(enemy);
	}

	public void ClearAll() {
		foreach (DWEnemy enemy in ZombiList.ToArray()) {
			zombiContener.ReturnZombi(enemy);
		}
		ZombiList.Clear();
		ClearTargetedZombieList();
	}

	public void ClearTargetedZombieList() {
		targetedZombies.Clear();
	}

	/// <summary>
	/// The nearest living mutant in front of the player along direction that this shot has not
	/// picked yet; null when none is left.
	/// </summary>
	public DWEnemy GetTargetedZombie(Vector3 direction) {
		DWEnemy target = null;
		float nearest = float.MaxValue;
		foreach (DWEnemy enemy in ZombiList) {
			Vector3 offset = enemy.transform.position - player.position;
			float distance = Vector3.Distance(enemy.transform.position, player.position);
			if (!enemy.isDead && !targetedZombies.Contains(enemy) && Vector3.Dot(offset, direction) > 0f && distance < nearest) {
				target = enemy;
				nearest = distance;
			}
		}
		if (target != null)
			targetedZombies.Add(target);
		return target;
	}
}
