/*
 * Converts between SLineD and a text of six comma-separated numbers: three for the line's position
 * and three for a second point on it. ConvertFrom builds the line from the two parsed points, and
 * ConvertTo writes the position followed by the point at Position plus ten times Direction.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
	public class SLineDConverter : ExpandableObjectConverter
	{

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string vString;
			if ((vString = value as string) != null)
			{
				try
				{
					// 解析文字串	
					string[] segments = vString.Split(',');
					// Fewer than six segments, or a non-string value, falls through to the base
					// converter; segments after the sixth are ignored.
					if (segments.Length >= 6)
					{
						SVec3d position = new SVec3d();
						SVec3d point = new SVec3d();
						double doubleValue;

						// A failed TryParse leaves the component at 0.
						doubleValue = 0;
						// Parsing uses the invariant culture, so '.' is the only decimal mark and
						// cannot clash with the ',' separator; surrounding spaces are trimmed,
						// which lets the ", " separated output of ConvertTo be read back.
						double.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						position.X = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						position.Y = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						position.Z = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						point.X = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[4].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						point.Y = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[5].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						point.Z = doubleValue;

						// The last three parts are a second point on the line.
						return new SLineD(position, point);
					}
				}
				catch
				{
					throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value is SLineD)
			{
				SLineD l = (SLineD)value;

				SVec3d v1 = l.Position;
				// For position (0,0,0) and direction (1,0,0) this gives (10,0,0), and the text
				// written is "0, 0, 0, 10, 0, 0".
				SVec3d v2 = l.Position + l.Direction*10;

				return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}",
				v1.X, v1.Y, v1.Z, v2.X, v2.Y, v2.Z);

			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
