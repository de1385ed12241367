/*
 * One pooled piece of road. It is placed with its origin on the previous piece's exit, and its
 * straight exit anchor is where the next piece goes. Spawnable anchors are spots for pickups and
 * mutants. Turn pieces override the exit and reset behaviour.
 */
using UnityEngine;

public class RoadSegment : MonoBehaviour {

	public enum Type
	{
		Straight,
		CornerLeft,
		CornerRight,
		Crossing
	}

	public Type type;

	public Transform nextStraightSegmentAnchor;

	public Transform[] spawnableAnchors = new Transform[0];

	public Transform SegmentTransform {
		get { return transform; }
	}

	/// <summary>
	/// Restores the piece before it goes back to its pool; a plain piece has nothing to restore.
	/// </summary>
	public virtual void Reset() {
	}

	public virtual void Remove() {
		RoadContener.INSTANCE.Return(this);
	}

	public virtual Transform GetNextSegmentAnchor() {
		return nextStraightSegmentAnchor;
	}

	public Transform GetNextSegmentAnchorStraight() {
		return nextStraightSegmentAnchor;
	}
}
