/*
 * Names a date relative to today. A DateTimeOffset is first converted to local time. A date in the
 * current year that is today, the day before or the day after gives the localized "Today",
 * "Yesterday" or "Tomorrow", or that English resource name when no translation exists. Any other
 * date gives its weekday name.
 */
using System;
using System.Windows.Data;
using Enough.Helper;

namespace Enough.Converter
{
	/// <summary>
	/// Formats a DateTimeOffset or Date as a weekday name, or as today, yesterday or tomorrow
	/// </summary>
	public class WeekdayNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			DateTime date;
			if (value is DateTimeOffset)
			{
				date = ((DateTimeOffset)value).LocalDateTime;
			}
			else if (value is DateTime)
			{
				date = ((DateTime)value);
			}
			else
			{
				// Values that are not dates are returned unchanged.
				return value;
			}
            var today = DateTime.Today;
			int currentYear = today.Year;
			// Only DayOfYear is compared, and only within the current year, so December 31 viewed
			// on January 1 gets a weekday name rather than "Yesterday".
			if (date.Year == currentYear)
			{
                int currentDay = DateTime.Today.DayOfYear;
                string resourceName = null;
                if (date.DayOfYear == currentDay)
                {
                    resourceName = "Today";
                }
                else if (date.DayOfYear == (currentDay -1))
                {
                    resourceName = "Yesterday";
                }
                else if (date.DayOfYear == (currentDay + 1))
                {
                    resourceName = "Tomorrow";
                }
                if (resourceName != null)
                {
                    string res = GlobalizationHelper.Localize(resourceName);
                    if (String.IsNullOrEmpty(res))
                    {
                        res = resourceName;
                    }
                    return res;
                }
            }
            // Enum ToString yields the English name, such as "Monday", whatever the culture.
            return date.DayOfWeek.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
