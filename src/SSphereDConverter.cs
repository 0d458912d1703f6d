/*
 * Converts between SSphereD and a text of four comma-separated numbers: the center's X, Y and Z,
 * then the radius. ConvertFrom parses them with the invariant culture and passes them to the
 * SSphereD constructor, and ConvertTo writes the same four values in that order.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
	public class SSphereDConverter : ExpandableObjectConverter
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
			string strValue;
			if ((strValue = value as string) != null)
			{
				try
				{
					// 解析文字串	
					string[] segments = strValue.Split(',');
					// Fewer than four segments, or a non-string value, goes to the base converter.
					if (segments.Length >= 4)
					{
						SVec3d center = new SVec3d();
						double radius = 0;
						double doubleValue;

						// A field that fails to parse leaves the value at 0.
						doubleValue = 0;
						double.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.X = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.Y = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.Z = doubleValue;

						// A radius that fails to parse becomes 0, so "1,2,3,x" yields a sphere of
						// radius 0 centred at (1,2,3).
						double.TryParse(segments[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out radius);

						// A negative radius makes the constructor throw; for "0,0,0,-1" that
						// exception is caught below and rethrown as an ArgumentException.
						return new SSphereD(center, radius);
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
			if (destinationType == typeof(string) && value != null && value is SSphereD)
			{
				SSphereD sphere = (SSphereD)value;

				SVec3d center = sphere.Center;
				double radius = sphere.Radius;

				// The output uses ", " separators and the invariant culture.
				return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}",
				center.X, center.Y, center.Z, radius);

			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
