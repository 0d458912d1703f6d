/*
 * Converts between SVec4f and a text of four comma-separated numbers in X, Y, Z, W order.
 * ConvertFrom splits the text, trims each of the first four segments and parses it as a float with
 * the invariant culture; ConvertTo writes the components the same way, without spaces.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
	public class SVec4fConverter : ExpandableObjectConverter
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
					// Fewer than four segments falls through to the base converter, and segments
					// after the fourth are ignored: "1,2,3,4,5" gives (1,2,3,4).
					if (segments.Length >= 4)
					{
						SVec4f vec = new SVec4f();
						float floatValue;

						// A field that fails to parse sets the component to 0.
						floatValue = 0f;
						float.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						vec.X = floatValue;

						floatValue = 0f;
						float.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						vec.Y = floatValue;

						floatValue = 0f;
						float.TryParse(segments[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						vec.Z = floatValue;

						floatValue = 0f;
						float.TryParse(segments[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						vec.W = floatValue;

						return vec;
					}
				}
				catch
				{
					// Any exception raised while parsing is replaced by an ArgumentException,
					// whose message is formatted with the given culture.
					throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Values of other types, and destination types other than string, are left to the base
			// converter.
			if (destinationType == typeof(string) && value != null && value is SVec4f)
			{
				SVec4f vec = (SVec4f)value;
				// Written in the invariant culture in the order the parser reads.
				return vec.X.ToString(CultureInfo.InvariantCulture) + "," +
							  vec.Y.ToString(CultureInfo.InvariantCulture) + "," +
							  vec.Z.ToString(CultureInfo.InvariantCulture) + "," +
							  vec.W.ToString(CultureInfo.InvariantCulture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}



	}
}
