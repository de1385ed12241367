/*
 * Compares enum values by their int value and prints them as numbers.
 */
using System;

public static class EnumerationExtensions {

	public static bool Has<T>(this System.Enum type, T value) {
		try	{
			// Both unboxing casts need an int-based enum; other underlying types throw and give
			// false. Example: Read|Write (3) has Write (2), since 3&2==2. A zero value always
			// matches.
			return (((int)(object)type & (int)(object)value) == (int)(object)value);
		} catch {
			return false;
		}
	}
	
	/// <summary>
	/// Not for used for Enum as Flags.
	/// sample usage: if(variableEnumAction.Is(Enumeration.Action.Selected)) 
	/// </summary>
	public static bool Is<T>(this System.Enum type, T value) {
		try	{
			return (int)(object)type == (int)(object)value;
		} catch {
			return false;
		}
	}

	public static string ToIntString(this System.Enum enumeration) {
		return Convert.ToInt32(enumeration).ToString();
	}
}
