/*
 * The player's robot. Its cue methods drive the robot's Animator, and SupportActivated raises
 * onSupportActivated when a support is used. While running, the robot stays on its +z line and
 * the town scrolls toward it at runSpeed. The nearest turn piece ahead is entered when its start
 * reaches the robot. At the piece's turning point the town turns about that point so the chosen
 * exit faces +z, and slides sideways so the exit lines up with the robot. The piece is left when
 * its exit reaches the robot, and the next turn ahead is then looked up. With no turn ahead the
 * road ends: the robot stops where the last piece on its line ends and tells the game controller.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public static PlayerControl instance;

	public static event EventExtensions.EventDelegate<SupportType> onSupportActivated;

	public Animator animator;

	public Transform chest;

	public Town town;

	public float runSpeed = 10f;

	/// <summary>
	/// Metres run since the scene started.
	/// </summary>
	public float distance;

	private bool running;

	private TurnRoadSegment turn;

	private bool turnEntered;

	private Transform turnExit;

	private Transform roadEnd;

	void Awake() {
		instance = this;
	}

	public static void SupportActivated(SupportType type) {
		EventExtensions.EventExtensions.Fire(onSupportActivated, type);
	}

	public void SetRunning(bool running) {
		this.running = running;
		if (running)
			turn = FindNextTurn();
	}

	void Update() {
		if (!running)
			return;
		float step = runSpeed * Time.deltaTime;
		town.transform.position -= Vector3.forward * step;
		distance += step;
		float z = transform.position.z;
		if (turn == null) {
			if (roadEnd == null)
				roadEnd = FindRoadEnd();
			if (roadEnd.position.z <= z) {
				running = false;
				GameController.instance.RoadEndReached();
			}
			return;
		}

		if (!turnEntered && turn.transform.position.z <= z) {
			turnEntered = true;
			turn.PlayerEnteredSegment();
		}
		if (turnEntered && turnExit == null && turn.GetTurningPointPosition().z <= z) {
			turnExit = turn.GetNextSegmentAnchor();
			TurnTown(turn.GetTurningPointPosition());
		}
		if (turnExit != null && turnExit.position.z <= z) {
			turn.PlayerLeftSegment();
			turn = FindNextTurn();
			turnEntered = false;
			turnExit = null;
		}
	}

	void TurnTown(Vector3 pivot) {
		float angle = -Mathf.Atan2(turnExit.forward.x, turnExit.forward.z) * Mathf.Rad2Deg;
		Transform townTransform = town.transform;
		townTransform.position = pivot + Quaternion.AngleAxis(angle, Vector3.up) * (townTransform.position - pivot);
		townTransform.Rotate(0f, angle, 0f);
		townTransform.position += new Vector3(transform.position.x - turnExit.position.x, 0f, 0f);
	}

	/// <summary>
	/// The active turn piece on the robot's line whose turning point is nearest ahead.
	/// </summary>
	TurnRoadSegment FindNextTurn() {
		TurnRoadSegment next = null;
		float nearest = float.MaxValue;
		foreach (TurnRoadSegment candidate in FindObjectsOfType(typeof(TurnRoadSegment)) as TurnRoadSegment[]) {
			float ahead = candidate.GetTurningPointPosition().z - transform.position.z;
			if (candidate.gameObject.activeInHierarchy && ahead > 0f && ahead < nearest && Mathf.Abs(candidate.transform.position.x - transform.position.x) < 1f) {
				next = candidate;
				nearest = ahead;
			}
		}
		return next;
	}

	/// <summary>
	/// The straight exit farthest ahead on the robot's line.
	/// </summary>
	Transform FindRoadEnd() {
		Transform end = null;
		foreach (RoadSegment segment in FindObjectsOfType(typeof(RoadSegment)) as RoadSegment[]) {
			Transform exit = segment.GetNextSegmentAnchorStraight();
			if (exit != null && Mathf.Abs(exit.position.x - transform.position.x) < 1f && (end == null || exit.position.z > end.position.z))
				end = exit;
		}
		return end;
	}

	public void Triger(string trigger) {
		animator.SetTrigger(trigger);
	}

	public void LandingOnGround() {
		animator.SetTrigger("LANDING_ON_GROUND");
	}

	public void LandingStop() {
		animator.SetTrigger("LANDING_STOP");
	}

	public void LandingRun() {
		animator.Play("RUN");
	}

	public void FuryStop() {
		animator.SetTrigger("FURY_STOP");
	}

	public void FuryEnd() {
		animator.Play("RUN");
	}

	public void StartPoweruPunch() {
		animator.SetBool("POWER_PUNCH", true);
	}

	public void StopPowerPunch() {
		animator.SetBool("POWER_PUNCH", false);
	}

	public void PrimaryShot(WeaponType weapon) {
		animator.SetTrigger("PRIMARY_SHOT");
	}

	public void SecondaryShot(WeaponType weapon) {
		animator.SetTrigger("SECONDARY_SHOT");
	}

	public void ChestRotate(Vector3 direction) {
		chest.rotation = Quaternion.LookRotation(direction);
	}
}
