/*
 * Game rules shared by the run records: the points a run scores.
 */
public static class GameHelper
{
	/// <summary>
	/// One point a metre and ten a coin, twice that when doubled: 100 m and 5 coins give 150.
	/// </summary>
	public static int CalcPoints(int coins, int distance, bool doubled)
	{
		int points = distance + 10 * coins;
		return doubled ? 2 * points : points;
	}
}
