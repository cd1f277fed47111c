using System.Globalization;

namespace ZenmeMex.OraPerfPreferences
{
	public static class DisplayFormat
	{
		/// <summary>
		/// A number is shown with group separators ("12345" as "12,345"); any other text as given.
		/// </summary>
		public static string ToTryParseDisplay(string aValue)
		{
			decimal number;
			if (decimal.TryParse(aValue, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
			{
				return number.ToString("#,0.##", CultureInfo.CurrentCulture);
			}
			return aValue;
		}
	}
}
