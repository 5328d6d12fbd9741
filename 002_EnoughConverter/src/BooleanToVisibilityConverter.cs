using System;
using System.Windows;
using System.Windows.Data;

namespace Enough.Converter
{
	/// <summary>
	/// Converts a boolean (true, reverse, false) value to a visibility (visible, collapsed)
	/// Using the optional ConverterParameter the output visibilities can be reversed
	/// </summary>
	public sealed class BooleanToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Both "reverse" and "true" flip the output; any other parameter, including null,
			// keeps true mapped to Visible.
			bool reverse = "reverse".Equals(parameter) || "true".Equals(parameter);
			// A null or non-bool value counts as false, so it yields Collapsed (or Visible when
			// reversed).
			var condition = value is bool && ((bool)value);
			if (reverse)
			{
				condition = !condition;
			}
			return condition ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool reverse = "reverse".Equals(parameter) || "true".Equals(parameter);
			// Hidden and Collapsed both map back to false before the reverse flag is applied.
			var result = (value is Visibility) && ((Visibility)value == Visibility.Visible);
			if (reverse)
			{
				result = !result;
			}
			return result;
		}
	}
}
