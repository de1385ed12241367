/*
 * Lays a level's road as a chain of pooled segments, each placed at the exit anchor of the one
 * before. Each street is a run of straights ending in a turn piece. When that turn also has a
 * straight exit, two extra straights are held back and carried into the next street's list.
 * Streets are tracked as the current list and the previous list, so the street just passed can be
 * returned to the pool. Limited-length mode ends the level with a pooled end piece instead of a
 * turn once the required count is reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class TownBuilder : MonoBehaviour {

	[SerializeField]
	private GameObject road;

	public RoadItemSpawner roadItemSpawner;

	public RoadSegmentManager roadSegmentManager;

	public ZombieSpawner zombieSpawner;

	public GameObject bossEndSegment;

	public GameObject noBossEndSegment;

	/// <summary>
	/// Position and rotation for the next spawned segment; SpawnSegment moves it to each new
	/// segment's straight exit.
	/// </summary>
	private Transform nextSegmentStart;

	private List<RoadSegment> currentSegments = new List<RoadSegment>();

	/// <summary>
	/// Straights spawned after a crossing; they join the next street's list so they are cleaned up
	/// with that street.
	/// </summary>
	private List<RoadSegment> additionalStraigthSegments = new List<RoadSegment>();

	/// <summary>
	/// The street before the current one; CleanupLastStreet returns its pieces to the pool.
	/// </summary>
	private List<RoadSegment> lastSegments;

	private Town town;

	private int segmentCount;

	private bool isFirstStreet = true;

	private bool emptyStreet;

	private bool skipNextBuilding;

	/// <summary>
	/// Marks the very next SpawnSegment call as one of the post-crossing straights; it is cleared
	/// after that one segment.
	/// </summary>
	private bool isSpecialSegment;

	private TurnRoadSegment currentFinalTurn;

	private int numberOfSpecialSegments = 2;

	public int totalSegments;

	private int createdSegments;

	public bool limitedLengthMode;

	public void Init(Town town)
	{
		this.town = town;
		this.zombieSpawner.Init(town.spawnablesAnchor);
		this.roadItemSpawner.Init(town.spawnablesAnchor);
		this.roadSegmentManager.Init();

		// The first street starts at the town's starting anchor.
		this.nextSegmentStart = town.startingAnchor;

		if(DWChapters.selectedChapter != null && DWChapters.selectedChapter.IsBossLevel())
		{
			bossEndSegment.SetActive(true);
			noBossEndSegment.SetActive(false);
		}
		else
		{
			bossEndSegment.SetActive(false);
			noBossEndSegment.SetActive(true);
		}
	}

	public void RunStarted()
	{
		this.zombieSpawner.RunStarted();
		this.roadItemSpawner.RunStarted();
	}

	public void BuildFirstStreet() {
		this.isFirstStreet = true;

		// The tutorial street is built when the tutorial state is InProgress or Retaking; every
		// other state builds a normal or limited-length street.
		if (TutorialManager.currentState != TutorialState.InProgress && TutorialManager.currentState != TutorialState.Retaking)
		{
			if (this.limitedLengthMode)
			{
				BuildLimitedLengthStart(town.startingAnchor);
			}

			else
			{
				BuildStreetFrom(town.startingAnchor, 1);
			}
		}
		else
		{
			BuildTutorialStreet(town.startingAnchor);
		}

		// Pickups are skipped while this is true, so the first street has none.
		this.isFirstStreet = false;
	}

	public void BuildLimitedLengthStart(Transform anchor)
	{
		limitedLengthMode = true;
		createdSegments = 0;	
		lastSegments = new List<RoadSegment>();
		currentSegments = new List<RoadSegment>();
		zombieSpawner.ChangeStreet();
		roadItemSpawner.ChangeStreet();
		nextSegmentStart = town.startingAnchor;
		createdSegments++;
		// The first pooled piece opens the level, and createdSegments counts it.
		SpawnSegment(RoadContener.INSTANCE.GetFirst());
		BuildLimitedLengthStreet(true);
	}

	public void BuildLimitedLengthStreet(bool isFirst = false)
    {
		var totalMinusBuilt = totalSegments - createdSegments - 1;
		totalMinusBuilt = GameController.instance.zombieSpawner.CountRequiredSegments();
		segmentCount = GameParams.GetRandomStreetLength();

		// The two carried-over straights already belong to this street, so fewer new ones are
		// built.
		if (additionalStraigthSegments.Count > 0)
		{
			segmentCount -= numberOfSpecialSegments;
		}

		if(!isFirst)
		{
			lastSegments = currentSegments;
			currentSegments = new List<RoadSegment>();
			currentSegments.AddRange(additionalStraigthSegments);
			additionalStraigthSegments = new List<RoadSegment>();
			zombieSpawner.ChangeStreet();
			roadItemSpawner.ChangeStreet();
		}
	
		// If more segments are still needed than the random length, the street ends in a turn.
		// Otherwise only the remaining straights are built, followed by the end piece. Example: a
		// length of 5 with 3 required gives 3 straights and then the end piece.
		if(segmentCount < totalMinusBuilt)
        {
			for(int i = 0; i < segmentCount; i++)
            {
		        CreateStraightSegment();	
            }
			CreateFinalTurn();
			createdSegments += segmentCount;
		}

		else
        {
			for(int i = 0; i < totalMinusBuilt; i++)
            {
		        CreateStraightSegment();	
            }

			BuildLimitedLengthEnd();
			createdSegments = totalSegments;
        }
    }

	public void BuildLimitedLengthEnd()
    {
		SpawnSegment(roadSegmentManager.lastSegmentPool.GetRandomItem<RoadSegment>());
	}

	public void BuildStreetFrom(Transform anchor, int segmentCount) {
		// The chain restarts at the given anchor when no anchor is pending, or when the last turn
		// has no straight exit.
		if ((currentFinalTurn != null && !currentFinalTurn.CanWalkFront()) || (nextSegmentStart == null)) {
			nextSegmentStart = anchor;
		}
		
		// During the tutorial, the next build is only the end piece.
		if (TutorialManager.currentState == TutorialState.InProgress || TutorialManager.currentState == TutorialState.Retaking) {
			BuildLimitedLengthEnd();
			return;
		}

		if (additionalStraigthSegments.Count > 0) {
			segmentCount -= numberOfSpecialSegments;
		}

		if (limitedLengthMode)
        {
			BuildLimitedLengthStreet();
			return;
        }

		BuildStreet(segmentCount);
		
	}

	public void BuildStreet(int segmentCount) {
		this.segmentCount = segmentCount;
		// Shifting the lists before refilling lets CleanupLastStreet return the street just left
		// while the new one is in use.
		lastSegments = currentSegments;
		currentSegments = new List<RoadSegment>();
		currentSegments.AddRange(additionalStraigthSegments);
		additionalStraigthSegments = new List<RoadSegment> ();
		zombieSpawner.ChangeStreet();
		roadItemSpawner.ChangeStreet();

		for(int i = 0; i < this.segmentCount; i++) {
			CreateStraightSegment();
		}

		CreateFinalTurn();
	}

	public void BuildTutorialStreet(Transform anchor) {
		nextSegmentStart = anchor;
		lastSegments = currentSegments;
		currentSegments = new List<RoadSegment>();
		zombieSpawner.ChangeStreet();

		SpawnSegment(roadSegmentManager.GetStraight());
		SpawnSegment(roadSegmentManager.GetStraight());

		SpawnSegment(roadSegmentManager.GetStraight());

		currentFinalTurn = roadSegmentManager.GetFinalTurn(RoadSegment.Type.CornerRight);
		SpawnSegment(currentFinalTurn);
	}

	void CreateStraightSegment() {
		SpawnSegment(RoadContener.INSTANCE.RoadSegments.Push());
	}

	void CreateFinalTurn() {
		// The turn is kept so BuildStreetFrom can check its straight exit.
		currentFinalTurn = roadSegmentManager.GetFinalTurn();
		SpawnSegment(currentFinalTurn);		
		// Example: with a random length of 6 after a crossing, the next street builds 4 new
		// straights plus these 2.
		if (currentFinalTurn.CanWalkFront()) {
			for (int i = 0; i < numberOfSpecialSegments; i++)
			{
				isSpecialSegment = true;
				CreateStraightSegment();
				createdSegments++;
			}
		}
	}
	
	void SpawnSegment(RoadSegment segment) {
		if (!isSpecialSegment)
        {
			currentSegments.Add(segment);
		}
		else
        {
			additionalStraigthSegments.Add(segment);
			isSpecialSegment = false;
        }

		var trans = segment.SegmentTransform;
        trans.CopyPosRotFrom(nextSegmentStart);

		// At most one pickup per segment, always at its first spawnable anchor.
		if (!emptyStreet && !isFirstStreet && segment.spawnableAnchors.Length > 0) {
			roadItemSpawner.SpawnRandom(segment.spawnableAnchors[0]);
		}

		nextSegmentStart = segment.GetNextSegmentAnchorStraight();
		town.AddSegment(trans);
	}

	public void CleanupLastStreet() {
		ClearStreet(lastSegments);
	}

	void ClearStreet(List<RoadSegment> streetSegments) {
		if (streetSegments != null) {
			foreach (var seg in streetSegments) {
				RoadContener.INSTANCE.Return(seg);
			}
			// Clearing the list object itself also empties lastSegments or currentSegments,
			// whichever refers to it.
			streetSegments.Clear();
		}
	}

	void ClearAll() {
		ClearStreet(lastSegments);
		ClearStreet(currentSegments);
		ClearStreet(additionalStraigthSegments);
		nextSegmentStart = null;
		zombieSpawner.ClearAll();
	}

	public void Reset() {
		ClearAll();
		BuildFirstStreet();
	}

	public void CorrectNumberOfSegments()
    {
		// Leaves room in the level total for the two straights added after each crossing.
		totalSegments += numberOfSpecialSegments;
    }
}
