using System;
using System.Windows;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a string has a maximum length
	/// The optional converter parameter specifies the length the source should maximally have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class MaxStringLengthToVisibilityConverter : MaxStringLengthToBooleanConverter
	{
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Reuses the base length test, so parameter meaning matches
			// MaxStringLengthToBooleanConverter.
			return (ContainsLessThanOrEqualsMaximumCharacters(value, parameter) ? Visibility.Visible : Visibility.Collapsed);
		}
	}
}
