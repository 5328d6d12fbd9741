using System;
using System.Windows;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a item source has a certain number of items
	/// The optional converter parameter specifies the number of items the source should have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class CollectionSizeToVisibilityConverter : CollectionSizeToBooleanConverter
	{
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Reuses the base count test, so parameter handling and the "reverse" meaning are
			// identical.
			bool result = (bool)base.Convert(value, targetType, parameter, culture);
			return (result ? Visibility.Visible : Visibility.Collapsed);
		}
	}
}
