/// <summary>
/// Converts a bool to "YES"/"NO", "1"/"0" or the integer 1/0.
/// </summary>
public static class BoolExtensions {

	public static string ToYesNoString(this bool boolean) {
		return boolean ? "YES" : "NO";
	}

	public static string ToBitString(this bool boolean) {
		return boolean ? "1" : "0";
	}

	public static int ToBit(this bool boolean) {
		return boolean ? 1 : 0;
	}
}
