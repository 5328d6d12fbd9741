/*
 * Turns hex RGB strings such as "#C6CDD7" into a color or a SolidColorBrush, and turns them back
 * into six upper-case hex digits with no pound sign. Both converters parse the same way: they drop
 * an optional leading '#', read the rest as one hex number, and mask out the red, green and blue
 * bytes, with alpha fixed at 255. ConvertBack writes each channel as two digits taken from its
 * class's digit table.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;

namespace Enough.Converter
{
	/// <summary>
	/// Converts a hex html color string to a Color
	/// </summary>
	public class HexStringToColorConverter : IValueConverter
	{
		/// <summary>
		/// Indexed by a nibble value from 0 to 15, so each byte maps to exactly two characters.
		/// </summary>
		private static char[] hexDigits = {
	 		'0', '1', '2', '3', '4', '5', '6', '7',
	 		'8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null binding value falls back to the ConverterParameter, which lets a fixed color
			// be supplied from markup.
			if ( value == null )
			{
				value = parameter;
			}
			// The length check runs before the '#' is stripped, so it counts the pound sign.
			if ( value == null || value.ToString().Length < 6 )
			{
				return null;
			}
			string original = value.ToString();
			if ( original[0] == '#' )
			{
				original = original.Substring( 1 );
			}
			// The masks keep only the low 24 bits, so "#C6CDD7" gives 0xC6CDD7, which yields
			// R=0xC6, G=0xCD and B=0xD7. Any higher byte, such as an alpha in eight-digit input,
			// is dropped.
			uint rgb = uint.Parse( original, System.Globalization.NumberStyles.HexNumber );
			return Windows.UI.Color.FromArgb(
				255,
				(byte)((rgb & 0xff0000) >> 0x10),
				(byte)((rgb & 0xff00) >> 8),
				(byte)(rgb & 0xff));
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
		{
			Windows.UI.Color color = (Windows.UI.Color)value;
			StringBuilder builder = new StringBuilder();
			this.appendHex( color.R, builder );
			this.appendHex( color.G, builder );
			this.appendHex( color.B, builder );
			return builder.ToString();
		}

		public void appendHex( byte colorValue, StringBuilder builder )
		{
			// The high nibble comes first, so 0xC6 appends 'C' and then '6'.
			builder.Append( hexDigits[ ( colorValue >> 4 ) ] );
			builder.Append( hexDigits[ ( colorValue & 15 ) ] );
		}
	}

	/// <summary>
	/// Converts a hex htnl color string to a SolidColorBrush
	/// </summary>
	public class HexStringToSolidColorBrushConverter : IValueConverter	
	{
		private static char[] hexDigits = {
	 		'0', '1', '2', '3', '4', '5', '6', '7',
	 		'8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ( value == null )
			{
				value = parameter;
			}
			if ( value == null || value.ToString().Length < 6 )
			{
				return null;
			}
			string original = value.ToString();
			if ( original[0] == '#' )
			{
				original = original.Substring( 1 );
			}
            uint rgb = uint.Parse( original, System.Globalization.NumberStyles.HexNumber );
            return new SolidColorBrush
            {
                Color = Color.FromArgb(
			 	 255,
			 	(byte)((rgb & 0xff0000) >> 0x10),
			 	(byte)((rgb & 0xff00) >> 8),
			 	(byte)(rgb & 0xff))
            };
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
		{
            SolidColorBrush brush = (SolidColorBrush)value;
			// A null brush gives null instead of a hex string.
			if ( brush == null )
			{
				return null;
			}
            Color color = brush.Color;
			StringBuilder builder = new StringBuilder();
			this.appendHex( color.R, builder );
			this.appendHex( color.G, builder );
			this.appendHex( color.B, builder );
			return builder.ToString();
		}

		public void appendHex( byte colorValue, StringBuilder builder )
		{
			builder.Append( hexDigits[ ( colorValue >> 4 ) ] );
			builder.Append( hexDigits[ ( colorValue & 15 ) ] );
		}
	}
}
