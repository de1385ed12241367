/*
 * Small parsing helpers.
 */
public static class Helper
{
	/// <summary>
	/// "1.2.7" split on '.' gives {1, 2, 7}; every part must be a number.
	/// </summary>
	public static int[] ParseStringToIntArray(string text, char separator)
	{
		string[] parts = text.Split(separator);
		int[] numbers = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			numbers[i] = int.Parse(parts[i]);
		return numbers;
	}
}
