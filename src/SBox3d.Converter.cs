/*
 * Lets the component model turn a comma-separated string into an SBox3d and back, so a property
 * grid can edit a box as text while still expanding it into its parts. CanConvertFrom accepts
 * string input, ConvertFrom splits on commas and fills the six bounds, and ConvertTo writes them
 * back in the same min-then-max order with invariant formatting.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
	/// <summary>
	/// Implements the SBox3dConverter
	/// </summary>
	public class SBox3dConverter : ExpandableObjectConverter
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
					// The parts are read in the order MinX, MinY, MinZ, MaxX, MaxY, MaxZ, and any
					// parts after the sixth are ignored.
					string[] vs = v.Split(new char[] { ',' });
					// A string with fewer than six parts skips this block and reaches the base
					// converter below.
					if (vs.Length >= 6)
					{
						SBox3d box = new SBox3d();
						double minx = 0;
						// A part that fails to parse leaves its bound at zero instead of throwing,
						// so "1,2,x,4,5,6" gives MinZ 0.
						double.TryParse(vs[0].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out minx);
						box.MinX = minx;
						double miny = 0;
						double.TryParse(vs[1].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out miny);
						box.MinY = miny;
						double minz = 0;
						double.TryParse(vs[2].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out minz);
						box.MinZ = minz;
						double maxx = 0;
						double.TryParse(vs[3].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out maxx);
						box.MaxX = maxx;
						double maxy = 0;
						double.TryParse(vs[4].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out maxy);
						box.MaxY = maxy;
						double maxz = 0;
						double.TryParse(vs[5].Trim(),NumberStyles.Float,CultureInfo.InvariantCulture,out maxz);
						box.MaxZ = maxz;
						return box;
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
			if (destinationType == typeof(string) && value != null && value is SBox3d)
			{
				SBox3d box = (SBox3d)value;
				System.Text.StringBuilder b = new System.Text.StringBuilder();
				// Writes the six bounds in the same order and invariant culture that ConvertFrom reads.
				b.Append(box.MinX.ToString(CultureInfo.InvariantCulture));
				b.Append(",");
				b.Append(box.MinY.ToString(CultureInfo.InvariantCulture));
				b.Append(",");
				b.Append(box.MinZ.ToString(CultureInfo.InvariantCulture));
				b.Append(",");
				b.Append(box.MaxX.ToString(CultureInfo.InvariantCulture));
				b.Append(",");
				b.Append(box.MaxY.ToString(CultureInfo.InvariantCulture));
				b.Append(",");
				b.Append(box.MaxZ.ToString(CultureInfo.InvariantCulture));
				return b.ToString();
			}
			// Values that are not SBox3d, and destination types other than string, are left to the
			// base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
