/*
 * Converts between SVec4d and text of the form "x,y,z,w" for component-model editing. It reads and
 * writes the four components in the same order with the invariant culture, so the text round-trips
 * whatever the caller's culture is.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
	/// <summary>
	/// Implements the SVec4dConverter
	/// </summary>
	public class SVec4dConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string v = value as string;
			if (v != null)
			{
				try
				{
					string[] vs = v.Split(new char[] { ',' });
					// A string with fewer than four parts falls through to the base converter, and
					// any parts after the fourth are ignored.
					if (vs.Length >= 4)
					{
						SVec4d p = new SVec4d();
						double x = 0;
						// A part that does not parse leaves its component at zero, so "1,2,,4"
						// gives Z 0 and W 4.
						double.TryParse(vs[0].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out x);
						p.X = x;
						double y = 0;
						double.TryParse(vs[1].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out y);
						p.Y = y;
						double z = 0;
						double.TryParse(vs[2].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out z);
						p.Z = z;
						double w = 0;
						double.TryParse(vs[3].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out w);
						p.W = w;
						return p;
					}
				}
				catch
				{
					throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", v));
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value is SVec4d)
			{
				SVec4d p = (SVec4d)value;
				// Writes X, Y, Z, W in the same order and with the invariant culture that ConvertFrom
				// reads.
				return p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture) + "," + p.Z.ToString(CultureInfo.InvariantCulture)+ "," + p.W.ToString(CultureInfo.InvariantCulture);
			}
			// Values that are not SVec4d, and destination types other than string, are left to the
			// base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
