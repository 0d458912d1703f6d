/*
 * Converts SBox3f values to and from "minX,minY,minZ,maxX,maxY,maxZ" text for property editors.
 * ConvertTo writes six invariant-culture floats, and ConvertFrom splits on commas, parses each
 * field, then assigns them to the corner properties. Strings with fewer than six fields, and any
 * type other than string, go to the base converter.
 */
namespace Valnelio.Vector
{
    using System;
    using System.Text;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// 提供包围盒3f转换器
    /// </summary>
    public class SBox3fConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// 是否可以将此转换器从指定的类型
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Saying yes for string lets a property grid accept six typed numbers for an SBox3f.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// 将指定的值对象转换为对象。
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value or a non-string fails this cast and goes to the base converter.
            string s = value as string;
            if (s != null)
            {
                try
                {
                    // Split does no quoting or escaping, so every comma, even one inside a number,
                    // starts a new field.
                    string[] vals = s.Split(new char[] { ',' });
                    // Fields after the sixth are ignored. A string with fewer than six falls
                    // through to the base converter.
                    if (vals.Length >= 6)
                    {
                        // Starting from a default box means every corner coordinate comes from the
                        // text, with no empty state involved.
                        SBox3f box = new SBox3f();
                        float valXMin = 0;
                        // A field that fails to parse leaves 0: "x,0,0,1,1,1" gives MinX 0. Only
                        // the invariant culture is used, never the culture argument.
                        float.TryParse(vals[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valXMin);
                        float valYMin = 0;
                        float.TryParse(vals[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valYMin);
                        float valZMin = 0;
                        float.TryParse(vals[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valZMin);
                        float valXMax = 0;
                        float.TryParse(vals[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valXMax);
                        float valYMax = 0;
                        float.TryParse(vals[4].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valYMax);
                        float valZMax = 0;
                        float.TryParse(vals[5].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valZMax);
                        // Fields 0 to 5 go to MinX, MinY, MinZ, MaxX, MaxY, MaxZ in that order, so
                        // text from ConvertTo round-trips.
                        box.MinX = valXMin;
                        // The setters do not check order, so text with a max below its min makes a
                        // box that reports empty or has a negative Size.
                        box.MinY = valYMin;
                        box.MinZ = valZMin;
                        box.MaxX = valXMax;
                        box.MaxY = valYMax;
                        box.MaxZ = valZMax;
                        return box;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }
            // This covers non-strings and short strings; the base TypeConverter raises
            // NotSupportedException for a string.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// 转换值对象到一个指定的类型。
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only an SBox3f going to string is handled here; other pairs go to the base
            // converter.
            if ((destinationType == typeof(string)) && (value != null) && (value is SBox3f))
            {
                SBox3f vecTmp = (SBox3f)value;
                StringBuilder str = new StringBuilder();
                // Each coordinate is written in the invariant culture, as ConvertFrom reads it, so a
                // ',' decimal mark never splits the numbers.
                str.Append(vecTmp.MinX.ToString(CultureInfo.InvariantCulture));
                // The separator has to be the same comma that ConvertFrom splits on.
                str.Append(",");
                str.Append(vecTmp.MinY.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MinZ.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MaxX.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MaxY.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MaxZ.ToString(CultureInfo.InvariantCulture));
                return str.ToString();
            }
            // Other destination types go to the base converter, which handles conversion to string
            // for values that are not SBox3f.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
