using System;
using System.Windows;
using System.Windows.Data;
using System.Collections;

namespace Enough.Converter
{
	/// <summary>
	/// Tests if a item source has a certain number of items
	/// The optional converter parameter specifies the number of items the source should have - otherwise the source
	/// is treated as false.
	/// </summary>
	public class CollectionSizeToBooleanConverter : IValueConverter
	{
		public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// With "reverse" the expected count stays 0, so the result means "has at least one
			// item".
			bool reverse = "reverse".Equals(parameter);
			int desiredNumberOfItems = 0;
			if (!reverse && parameter != null)
			{
				try
				{
					// An unparsable parameter is swallowed and the expected count stays 0.
					desiredNumberOfItems = Int32.Parse(parameter.ToString());
				}
				catch (Exception)
				{
				}
			}
			bool result;
			if (value is ICollection)
			{
				result = ((ICollection)value).Count == desiredNumberOfItems;
			}
			else if (value is IEnumerable)
			{
				// Enumeration stops one past the expected count, so a long or endless sequence is
				// never walked to its end.
				IEnumerator e = ((IEnumerable)value).GetEnumerator();
				int count = 0;
				while (e.MoveNext())
				{
					count++;
					if (count > desiredNumberOfItems)
					{
						break;
					}
				}
				result = count == desiredNumberOfItems;
			}
			else
			{
				// Null and non-enumerable values never match, even when the expected count is 0.
				result = false;
			}
			if (reverse)
			{
				result = !result;
			}
			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
