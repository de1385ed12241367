/*
 * Holds a three-part version number that can be parsed from a string, bumped and formatted.
 */
using System;

public struct BuildVersion
{
	public int majorVersion;
	public int minorVersion;
	public int build;

	public BuildVersion(int majorVersion, int minorVersion, int build)
	{
		this.majorVersion = majorVersion;
		this.minorVersion = minorVersion;
		this.build = build;
	}

	public BuildVersion(string versionString)
	{
		// The string must split into at least three numbers, or indexing the result throws.
		int[] versions = Helper.ParseStringToIntArray(versionString, '.');

		this.majorVersion = versions[0];
		this.minorVersion = versions[1];
		this.build        = versions[2];
	}

	public BuildVersion IncrementBuild()
	{
		return new BuildVersion(majorVersion, minorVersion, build + 1);
	}

	public override string ToString()
	{
		// The build number is padded to four digits, so 1, 2, 7 formats as "1.2.0007".
		return String.Format("{0}.{1}.{2:0000}", majorVersion, minorVersion, build);
	}

}
