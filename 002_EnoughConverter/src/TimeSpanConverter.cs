/*
 * Turns a TimeSpan, or the time elapsed from a DateTime or DateTimeOffset until now, into a phrase
 * built from the largest fitting unit. The order is years with months, months with days (or weeks
 * with days), days, hours, minutes, then seconds. Format strings come from
 * GlobalizationHelper.Localize by resource name. If a resource is missing or empty, the code falls
 * back to an English literal or to a smaller unit.
 */
using System;
using System.Windows.Data;
using Enough.Helper;

namespace Enough.Converter
{
	/// <summary>
	/// Formats a DateTime, TimeSpan or DateTimeOffset as a human readable elapsed time
	/// </summary>
	public class TimeSpanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			TimeSpan? span = null;
			if (value is TimeSpan)
			{
				span = (TimeSpan?)value;
			}
			else if (value is DateTime)
			{
				// A date in the future gives a negative span; its negative components fail every >
				// 0 test and end in the seconds branch.
				span = DateTime.Now - (DateTime)value;
			}
			else if (value is DateTimeOffset)
			{
				span = DateTimeOffset.Now - (DateTimeOffset)value;
			}
			if (!span.HasValue)
			{
				// Null and any other type are passed through unchanged.
				return value;
			}
            var timeSpan = span.Value;
            string format = null;
			// Years count as 365 days and months as 30, and exactly 365 days falls to the month
			// branch. For 800 days, years is 2 and additionalMonths is 70 / 30 = 2, which selects
			// TimeSpan_Format_YearsAndMonths.
			if (timeSpan.Days > 365)
			{
				int years = timeSpan.Days / 365;
				int additionalMonths = timeSpan.Days % 365 / 30;
				if (years > 1)
				{
					format = (additionalMonths == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_YearsAndMonth") : GlobalizationHelper.Localize("TimeSpan_Format_YearsAndMonths");
				} else
				{
					format = (additionalMonths == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_YearAndMonth") : GlobalizationHelper.Localize("TimeSpan_Format_YearAndMonths");
				}
				// With no leftover months, or no localized two-part format, the months are dropped
				// and a year-only format is used, with English defaults.
				if (additionalMonths == 0 || String.IsNullOrEmpty(format))
				{
					if (years == 1)
					{
						format = GlobalizationHelper.Localize("TimeSpan_Format_Year");
						if (String.IsNullOrEmpty(format))
						{
							// This literal has no placeholder, so String.Format ignores the years
							// argument.
							format = "1 year";
						}
					} else
					{
						format = GlobalizationHelper.Localize("TimeSpan_Format_Years");
						if (String.IsNullOrEmpty(format))
						{
							format = "{0} years";
						}
					}
					return String.Format(format, years);
				} else
				{
					// The localized format receives years as {0} and months as {1}.
					return String.Format(format, years, additionalMonths);
				}
			}
            else if (timeSpan.Days >= 30)
			{
                // Covers 30 to 365 days. For example, 45 days gives 1 month and 15 days, which
                // selects TimeSpan_Format_MonthAndDays.
                int months = timeSpan.Days / 30;
				int additionalDays = timeSpan.Days % 30;
                if (additionalDays == 0)
                {
                    format = (months == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Month") : GlobalizationHelper.Localize("TimeSpan_Format_Months");
                }
                else if (additionalDays == 1)
                {
                    format = (months == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_MonthAndDay") : GlobalizationHelper.Localize("TimeSpan_Format_MonthsAndDay");
                }
                else
                {
                    format = (months == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_MonthAndDays") : GlobalizationHelper.Localize("TimeSpan_Format_MonthsAndDays");
                }
                if (!String.IsNullOrEmpty(format))
                {
                    return String.Format(format, months, additionalDays);
                }
                else
                {
                    // When no month format is localized, the whole day count is re-expressed in
                    // weeks: 45 days gives 6 weeks and 3 days.
                    int weeks = timeSpan.Days / 7;
                    int additionalWeekDays = timeSpan.Days % 7;
                    if (additionalWeekDays == 0)
                    {
                        format = (weeks == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Week") : GlobalizationHelper.Localize("TimeSpan_Format_Weeks");
                    }
                    else if (additionalWeekDays == 1)
                    {
                        format = (weeks == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_WeekAndDay") : GlobalizationHelper.Localize("TimeSpan_Format_WeeksAndDay");
                    }
                    else
                    {
                        format = (weeks == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_WeekAndDays") : GlobalizationHelper.Localize("TimeSpan_Format_WeeksAndDays");
                    }
                    // If no week format exists either, control falls through to the day branch,
                    // because Days is positive here.
                    if (!String.IsNullOrEmpty(format))
                    {
                        return String.Format(format, weeks, additionalWeekDays);
                    }
                }
            }
            // This branch is also the first one reached for spans under 30 days; hours, minutes
            // and seconds are ignored once Days is positive.
            if (timeSpan.Days > 0)
            {
                format = (timeSpan.Days == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Day") : GlobalizationHelper.Localize("TimeSpan_Format_Days");
                if (String.IsNullOrEmpty(format))
                {
                    format = (timeSpan.Days == 1) ? "1 day" : "{0} days";
                }
                return String.Format(format, timeSpan.Days);
                
			} else if (timeSpan.Hours > 0)
			{
                format = (timeSpan.Hours == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Hour") : GlobalizationHelper.Localize("TimeSpan_Format_Hours");
                if (String.IsNullOrEmpty(format))
                {
                    format = (timeSpan.Hours == 1) ? "1 hour" : "{0} hours";
                }
                return String.Format(format, timeSpan.Hours);
                
			} else if (timeSpan.Minutes > 0)
			{
                format = (timeSpan.Minutes == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Minute") : GlobalizationHelper.Localize("TimeSpan_Format_Minutes");
                if (String.IsNullOrEmpty(format))
                {
                    format = (timeSpan.Minutes == 1) ? "1 minute" : "{0} minutes";
                }
                return String.Format(format, timeSpan.Minutes);
                
			} else
			{
                // This branch also handles zero and sub-second spans, which become "0 seconds"
                // under the English default.
                format = (timeSpan.Seconds == 1) ? GlobalizationHelper.Localize("TimeSpan_Format_Second") : GlobalizationHelper.Localize("TimeSpan_Format_Seconds");
                if (String.IsNullOrEmpty(format))
                {
                    format = (timeSpan.Seconds == 1) ? "1 second" : "{0} seconds";
                }
                return String.Format(format, timeSpan.Seconds);
                
			}
		}
		

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The conversion is one-way.
			throw new NotSupportedException();
		}

	}
}
