/*
 * Converts between SBox2f and a comma-separated text of four numbers, MinX, MinY, MaxX and MaxY,
 * for property editing. ConvertFrom splits the text and fills a zero-initialized box one field at
 * a time, and ConvertTo writes the same four fields back in the same order, so text it writes can
 * be read again.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;



namespace Valnelio.Vector
{
	public class SBox2fConverter : ExpandableObjectConverter
	{

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Segments after the fourth are ignored, so "1, 2, 3, 4, 9" gives MinX 1, MinY 2, MaxX 3,
		/// MaxY 4; fewer than four segments, or a non-string value, falls through to the base
		/// converter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string vString;
			if ((vString = value as string) != null)
			{
				try
				{
					// 解析文字串	
					string[] segments = vString.Split(',');
					if (segments.Length >= 4)
					{
						// The parsed values are not reordered: "5,0,1,1" gives MinX 5 and MaxX 1,
						// which SBox2f.IsEmpty reports as empty.
						SBox2f box = new SBox2f();
						float floatValue;

						// A field that fails to parse leaves the component at 0.
						floatValue = 0f;
						// The invariant culture keeps '.' as the decimal mark whatever culture is
						// passed in, so it cannot clash with the ',' separator; the culture
						// argument is used only to format the error message.
						float.TryParse(segments[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						box.MinX = floatValue;

						floatValue = 0f;
						float.TryParse(segments[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						box.MinY = floatValue;

						floatValue = 0f;
						float.TryParse(segments[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						box.MaxX = floatValue;

						floatValue = 0f;
						float.TryParse(segments[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
						box.MaxY = floatValue;

						return box;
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
			if (destinationType == typeof(string) && value != null && value is SBox2f)
			{
				SBox2f box = (SBox2f)value;

				StringBuilder sb = new StringBuilder();

				// The output uses the invariant culture and no spaces, in the same order the parser
				// reads.
				sb.Append(box.MinX.ToString(CultureInfo.InvariantCulture));
				sb.Append(",");
				sb.Append(box.MinY.ToString(CultureInfo.InvariantCulture));
				sb.Append(",");
				sb.Append(box.MaxX.ToString(CultureInfo.InvariantCulture));
				sb.Append(",");
				sb.Append(box.MaxY.ToString(CultureInfo.InvariantCulture));

				return sb.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
