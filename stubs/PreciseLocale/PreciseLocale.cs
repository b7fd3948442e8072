// Stand-in for the PreciseLocale plug-in: reads the device language from the process's culture instead of the phone's settings.
using System.Globalization;

public static class PreciseLocale
{
	public static string GetLanguage() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
}
