/*
 * Fixed tuning of the road: each street gets a random number of straights between the two bounds,
 * both included.
 */
using UnityEngine;

public static class GameParams {

	public const int MIN_STREET_LENGTH = 4;
	public const int MAX_STREET_LENGTH = 8;

	public static int GetRandomStreetLength() {
		return Random.Range(MIN_STREET_LENGTH, MAX_STREET_LENGTH + 1);
	}
}
