using System;
using System.Windows;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a string has a minimum length
	/// The optional converter parameter specifies the length the source should minimally have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class MinStringLengthToVisibilityConverter : MinStringLengthToBooleanConverter
	{
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Reuses the base length test, so parameter meaning matches
			// MinStringLengthToBooleanConverter.
			return (IsMinimumLengthReached(value, parameter) ? Visibility.Visible : Visibility.Collapsed);
		}
	}
}
