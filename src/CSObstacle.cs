/*
 * Gives each enabled obstacle a rough collision shape built from its points and lets movement code
 * ask whether a player sphere may stand at a position. Enabled obstacles register in a shared
 * static list. AllowPosition first tests each one against a bounding sphere around the averaged
 * point centre, then runs a finer test using the two points nearest the player. The centre follows
 * the points every frame, but the radius is measured only once, in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSObstacle : MonoBehaviour {

	/// <summary>
	/// Shared by all obstacles and kept in step with enable and disable, so only enabled obstacles
	/// are tested.
	/// </summary>
	static List<CSObstacle> activeObstacles = new List<CSObstacle>();

	public CSObstaclePoint[] obstaclePoints;

	private Vector3 center;
	private float radius;

	void Start() {
		CalculateCenter();
		CalculateRadius();
	}

	void Update() {
		CalculateCenter();
	}

	void OnEnable() {
		activeObstacles.Add(this);
	}

	void OnDisable() {
		activeObstacles.Remove(this);
	}

	private void CalculateCenter() {
		float x = 0, y = 0, z = 0;

		foreach(var point in obstaclePoints) {
			Vector3 position = point.GetPosition();

			x += position.x;
			y += position.y;
			z += position.z;
		}

		center = new Vector3(x / obstaclePoints.Length, y / obstaclePoints.Length, z / obstaclePoints.Length);
	}

	private void CalculateRadius() {
		radius = 0f;

		foreach(var point in obstaclePoints) {
			float distance = Vector3.Distance(center, point.GetPosition());

			if(distance > radius)
				radius = distance;
		}
	}

	/// <summary>
	/// Gives the height of the triangle from checkedPoint to the line through the first two points,
	/// using Heron's formula and then area*2/base. Example: points (0,0,0) and (4,0,0) with checked
	/// (0,3,0) give sides 4, 3 and 5, so s=6, area 6 and distance 6*2/4=3.
	/// </summary>
	private float GetDistanceFromLine(Vector3 firstLinePoint, Vector3 secondLinePoint, Vector3 checkedPoint) {
		float a = Vector3.Distance(firstLinePoint, secondLinePoint);
		float b = Vector3.Distance(firstLinePoint, checkedPoint);
		float c = Vector3.Distance(secondLinePoint, checkedPoint);

		float s = (a + b + c) / 2;

		float areaSquared = s * (s - a) * (s - b) * (s - c);

		return Mathf.Sqrt(areaSquared) * 2 / a;
	}

	public static bool AllowPosition(Vector3 playerPosition, float playerRadius) {
		foreach(var obstacle in activeObstacles) {
			if(obstacle.CheckPossibleColission(playerPosition, playerRadius))
				if(obstacle.CheckForColissions(playerPosition, playerRadius))
					return false;
		}

		return true;
	}

	private bool CheckPossibleColission(Vector3 playerPosition, float playerRadius) {
		if(Vector3.Distance(playerPosition, center) <= radius + playerRadius)
			return true;

		return false;
	}

	/// <summary>
	/// Needs at least two obstacle points, because the second-nearest index must be set. It reports
	/// a hit when the near edge of the player sphere is no farther from the centre than the centre
	/// is from the line through the two points nearest the player.
	/// </summary>
	private bool CheckForColissions(Vector3 playerPosition, float playerRadius) {
		float firstDistance = Vector3.Distance(playerPosition, obstaclePoints[0].GetPosition());
		int firstClosestPointIndex = 0;

		float secondDistance = float.MaxValue;
		int secondClosestPointIndex = -1;

		for(int i = 1; i < obstaclePoints.Length; i++) {
			float checkedDistance = Vector3.Distance(playerPosition, obstaclePoints[i].GetPosition());

			if(checkedDistance < firstDistance) {
				secondDistance = firstDistance;
				secondClosestPointIndex = firstClosestPointIndex;

				firstDistance = checkedDistance;
				firstClosestPointIndex = i;
			}
			else if(checkedDistance < secondDistance) {
				secondDistance = checkedDistance;
				secondClosestPointIndex = i;
			}
		}

		float distanceFromCenter = Vector3.Distance(center, playerPosition) - playerRadius;
		float distanceFromClosestLine = GetDistanceFromLine(obstaclePoints[firstClosestPointIndex].GetPosition(), obstaclePoints[secondClosestPointIndex].GetPosition(), center);

		if(distanceFromCenter <= distanceFromClosestLine)
			return true;

		return false;
	}
}
