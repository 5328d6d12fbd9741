using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Enough.Converter
{
	/// <summary>
	/// Converts a hex color string like "#C6CDD7" to a Brush element.
	/// The two hex digits after the pound sign (in "#C6CDD7" the "C6") represent the Red portion of the color. 
    /// The following two hex digits, are the Green portion of the color (those would be "CD"). 
    /// The last two hex digits are the Blue portion of the color ("D7" in "#C6CDD7").
	/// </summary>
	public class ColorToBrushConverter: IValueConverter
	{
		
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Expects "#RRGGBB"; the first character is skipped without checking it, and a null
			// value throws here.
			string theColor = value.ToString();

			// Characters past index 6 are ignored, so "#C6CDD7FF" gives the same colour as
			// "#C6CDD7".
			byte red = System.Convert.ToByte(theColor.Substring(1, 2), 16);
            byte green = System.Convert.ToByte(theColor.Substring(3, 2), 16);
            byte blue = System.Convert.ToByte(theColor.Substring(5, 2), 16);

            // Alpha is always fully opaque; any alpha in the input is not read.
            return new SolidColorBrush(Color.FromArgb(255,red, green, blue));
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Returns a Color, not a hex string, so this is not the inverse of Convert.
			return ((SolidColorBrush)value).Color;
		}
	}
}
