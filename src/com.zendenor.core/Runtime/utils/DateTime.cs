/*
 * Gives the current UTC time as fractional seconds since the Unix epoch.
 */
namespace Zendenor
{
	using System;

	public class DateTime
	{
		public static double GetUTCTimeInSeconds()
		{
			var msEpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			var totalMsEpoch = System.DateTime.UtcNow - msEpochStart;
			return totalMsEpoch.TotalSeconds;
		} 
	}
}
