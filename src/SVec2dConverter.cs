/*
 * Converts between SVec2d and a text of two comma-separated numbers, X then Y. ConvertFrom reads
 * the first two segments with the invariant culture, and ConvertTo writes them back in the same
 * form, so its output can be parsed again.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
	public class SVec2dConverter : ExpandableObjectConverter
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
					// Only two segments are needed: "3, 4, 5" gives X 3 and Y 4, while a single
					// number such as "3" falls through to the base converter.
					if (segments.Length >= 2)
					{
						SVec2d vec = new SVec2d();
						double doubleValue;

						// A field that fails to parse leaves the component at 0.
						doubleValue = 0;
						// The invariant culture keeps '.' as the decimal mark, so it cannot be
						// confused with the ',' separator.
						double.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						vec.X = doubleValue;

						doubleValue = 0;
						double.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						vec.Y = doubleValue;

						return vec;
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
			if (destinationType == typeof(string) && value != null && value is SVec2d)
			{
				SVec2d vec = (SVec2d)value;

				double d = vec.X;

				// Written in the invariant culture and no spaces, in X,Y order.
				return d.ToString(CultureInfo.InvariantCulture) + "," + vec.Y.ToString(CultureInfo.InvariantCulture);

			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
