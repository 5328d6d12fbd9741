using System;
using System.Windows;
using System.Windows.Data;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a string has a maximum length
	/// The optional converter parameter specifies the length the source should maximally have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class MaxStringLengthToBooleanConverter : IValueConverter
	{
		public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return ContainsLessThanOrEqualsMaximumCharacters(value, parameter);
		}

		protected bool ContainsLessThanOrEqualsMaximumCharacters(object value, object parameter)
		{
			// A missing or unparsable parameter leaves the maximum length at 0.
			int maximumLength;
			Int32.TryParse(parameter == null ? null : parameter.ToString(), out maximumLength);
			// Null and non-string values never pass.
			return (value is string) && ((string)value).Length <= maximumLength;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
