/*
 * Turn or crossing road piece that holds up to three exit anchors, straight, left and right, and
 * raises static events as the player passes through it. Start caches the original anchors and
 * type. Reset and Remove restore them, so other code may clear anchors to pick a branch while the
 * piece is in use. Choosing an exit checks the live anchors first and then falls back on the side
 * setting. Because the events are static, one subscriber receives them from every turn piece.
 */
using UnityEngine;

public class TurnRoadSegment : RoadSegment {

    public static event EventExtensions.EventDelegate<TurnRoadSegment> EnteredEvent;

    public static event EventExtensions.EventDelegate<Direction> TurnAvailableEvent;

    public static event EventExtensions.EventDelegate TurnIntersectionAvaiableEvent;

    public static event EventExtensions.EventDelegate TurnMissedEvent;

    public static event EventExtensions.EventDelegate SidewalkReachedEvent;

    public static event EventExtensions.EventDelegate FinalTurnExitedEvent;

    [SerializeField]
	public MidlePoint midlePoint;

	public Transform nextLeftSegmentAnchor;

	public Transform nextRightSegmentAnchor;
	
	public Transform turningPoint;

	/// <summary>
	/// Copies taken in Start; they are the values Reset and Remove restore, and the fixed answers
	/// for direction queries.
	/// </summary>
	private Transform _cacheNextLeftSegment;

	private Transform _cacheNextRightSegmnet;

	private Transform _goNextFrontSegment;

	private Type _type;

	public static Vector3 TurningPoint = Vector3.zero;

    /// <summary>
    /// Branch that the fallback in GetNextSegmentAnchor and the CanGoStraight/CanTurn checks rely
    /// on.
    /// </summary>
    [SerializeField]
	private ChoseStreat.ChoseSide side = ChoseStreat.ChoseSide.FRONT;

	public bool shouldCleanAfterItself = false;

    /// <summary>
    /// Makes the missed-turn event fire only once until Reset.
    /// </summary>
    private bool hasReachedThreshold;

    private readonly bool loggingEnabled = false;

    void Start()
    {
        _cacheNextLeftSegment = nextLeftSegmentAnchor;
        _cacheNextRightSegmnet = nextRightSegmentAnchor;
        _goNextFrontSegment = nextStraightSegmentAnchor;
        _type = type;
    }

    private void OnEnable()
    {
    
    }

    public override void Reset() {
		// The midpoint may have been reparented during use, so it is put back under this piece.
		midlePoint.transform.parent = transform;
		nextRightSegmentAnchor = _cacheNextRightSegmnet;
		nextLeftSegmentAnchor = _cacheNextLeftSegment;
		nextStraightSegmentAnchor = _goNextFrontSegment;
		type = _type;
		shouldCleanAfterItself = false;
        hasReachedThreshold = false;
    }

	public Vector3 GetTurningPointPosition() {
		return turningPoint.position;
	}

	public Transform GetNextSegmentAnchorLeft() {
		return nextLeftSegmentAnchor;
	}

	public Transform GetNextSegmentAnchorRight() {
		return nextRightSegmentAnchor;
	}

	/// <summary>
	/// Prefers straight, then left, then right among the live anchors. If all three are cleared, it
	/// returns the cached anchor for the side. Example: with every anchor cleared and side RIGHT,
	/// it returns the original right anchor.
	/// </summary>
	public override Transform GetNextSegmentAnchor() {
		if (nextStraightSegmentAnchor != null) {
			return nextStraightSegmentAnchor;
		}

		if (nextLeftSegmentAnchor != null) {
			return nextLeftSegmentAnchor;
		}

		if (nextRightSegmentAnchor != null) {
			return nextRightSegmentAnchor;
		}

		switch (side) {
		case ChoseStreat.ChoseSide.FRONT:
			return this._goNextFrontSegment;
		case ChoseStreat.ChoseSide.RIGHT:
			return this._cacheNextRightSegmnet;
		case ChoseStreat.ChoseSide.LEFT:
			return this._cacheNextLeftSegment;
		default:
			return this._goNextFrontSegment;
		}
	}

	public Vector3 getNextSegmentPosition() {
		if (nextStraightSegmentAnchor != null) {
			return nextStraightSegmentAnchor.position;
		}

		if (nextLeftSegmentAnchor != null) {
			return nextLeftSegmentAnchor.position;
		}

		if (nextRightSegmentAnchor != null) {
			return nextRightSegmentAnchor.position;
		}

		// Vector3.zero is returned when no live exit remains.
		return Vector3.zero;
	}

	/// <summary>
	/// Reads the cached anchors, so clearing live anchors does not change its answer; an unmatched
	/// direction falls back to the live straight anchor.
	/// </summary>
	public Transform GetNextSegmentAnchor(Direction direction) {
		if (direction == Direction.Left) {
			return this._cacheNextLeftSegment;
		}
		if (direction == Direction.Right) {
			return this._cacheNextRightSegmnet;
		}
		if (direction == Direction.Front) {
			return this._goNextFrontSegment;
		}

		return this.nextStraightSegmentAnchor;
	}

	public void NextSegmentsAnchorsIntersection() {

	}

	public bool CanGoStraight() {
		return this.nextStraightSegmentAnchor != null && side == ChoseStreat.ChoseSide.FRONT;
	}

	/// <summary>
	/// A left turn counts only when the straight exit has been cleared and the side is LEFT;
	/// CanTurnRight has the same rule for right.
	/// </summary>
	public bool CanTurnLeft() {
		return this.nextLeftSegmentAnchor != null && side == ChoseStreat.ChoseSide.LEFT && this.nextStraightSegmentAnchor == null;
	}

	public bool CanTurnRight() {
		return this.nextRightSegmentAnchor != null && side == ChoseStreat.ChoseSide.RIGHT && this.nextStraightSegmentAnchor == null;
	}

	/// <summary>
	/// TownBuilder uses this to detect a crossing and to decide whether to add the two extra
	/// straights.
	/// </summary>
	public bool CanWalkFront() {
		return nextStraightSegmentAnchor != null;
	}

	public bool CanTurn() {
		return CanTurnLeft() || CanTurnRight() || CanWalkFront();
	}

	public bool CanTurnAndStraight() {
		return CanTurn() && CanGoStraight();
	}

	public bool IsFinal() {
		return this.nextStraightSegmentAnchor == null || side == ChoseStreat.ChoseSide.FRONT;
	}

	public ChoseStreat.ChoseSide Side {
		get { return this.side; }
		set { this.side = value; }
	}

	public void PlayerEnteredSegment() {
        EventExtensions.EventExtensions.Fire(EnteredEvent, this);
    }

	public void PlayerCanTurn(Direction dir) {
        EventExtensions.EventExtensions.Fire(TurnAvailableEvent, dir);
    }

	public void PlayerCanTurnIntersection() {
        EventExtensions.EventExtensions.Fire(TurnIntersectionAvaiableEvent);
        
    }

	public void PlayerReachedTurnThreshold() {
		if (!hasReachedThreshold)
		{
			EventExtensions.EventExtensions.Fire(TurnMissedEvent);
            hasReachedThreshold = true;
        }
		
	}

	public void PlayerHitSidewalk() {
        EventExtensions.EventExtensions.Fire(SidewalkReachedEvent);

    }

	/// <summary>
	/// The exit event fires only for pieces flagged shouldCleanAfterItself; Reset clears the flag.
	/// </summary>
	public void PlayerLeftSegment() {
		if (this.shouldCleanAfterItself) {
            EventExtensions.EventExtensions.Fire(FinalTurnExitedEvent);
		}
	}

	public override void Remove() {
		nextRightSegmentAnchor = _cacheNextRightSegmnet;
		nextLeftSegmentAnchor = _cacheNextLeftSegment;
		nextStraightSegmentAnchor = _goNextFrontSegment;
		type = _type;
		// The turning point is reparented under the piece before it goes back to the pool, so it
		// is reused together with it.
		turningPoint.parent = transform;
		RoadContener.INSTANCE.Return(this);
	}
}
