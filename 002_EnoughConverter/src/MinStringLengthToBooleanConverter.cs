using System;
using System.Windows;
using System.Windows.Data;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a string has a minimum length
	/// The optional converter parameter specifies the length the source should minimally have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class MinStringLengthToBooleanConverter : IValueConverter
	{
		public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return IsMinimumLengthReached(value, parameter);
		}

		protected bool IsMinimumLengthReached(object value, object parameter)
		{
			// A missing or unparsable parameter leaves the minimum length at 0.
			int minimumLength;
			Int32.TryParse(parameter == null ? null : parameter.ToString(), out minimumLength);
			// Null and non-string values never pass.
			return (value is string) && ((string)value).Length >= minimumLength;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
