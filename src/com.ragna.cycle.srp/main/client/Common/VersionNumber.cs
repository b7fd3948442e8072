using System;
using UnityEngine;
using UnityEngine.Events;

public class VersionNumber
{

	public VersionNumber ()
	{
	}

	/// <summary>
	/// Gets the bundle version code: if it is 1.5.3, 10503 will be returned.
	/// </summary>
	/// <value>The bundle version code.</value>
	public static int BundleVersionCode {
		get {
			// Number needs at least three dot-separated integer parts. Fewer parts throws
			// IndexOutOfRangeException, and non-numeric parts throw FormatException.
			string[] elements = Number.Split ('.');
			int v1 = System.Convert.ToInt32 (elements [0]);
			int v2 = System.Convert.ToInt32 (elements [1]);
			int v3 = System.Convert.ToInt32 (elements [2]);
			// Example: 1.7.17 gives 10717. Parts above 99 overlap the next field, so 1.0.100 and
			// 1.1.0 both give 10100.
			int code = v1 * 10000;
			code += v2 * 100;
			code += v3;
			return (code);
		}
	}

	/// <summary>
	/// Gets the version.
	/// </summary>
	/// <returns>The version.</returns>
	public static string getVersion ()
	{
		string version = "v" + Number;
		// When ENV is empty, the result ends in a space, as in "v1.7.17 ".
		version += " " + ENV;
		return (version);
	}

	/// <summary>
	/// The number.
	/// </summary>
	public static string Number = "1.7.17";

	/// <summary>
	/// Environment identifier.
	/// </summary>
	public static string ENV = string.Empty;
}
