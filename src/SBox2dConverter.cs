/*
 * Converts SBox2d values to and from "minX,minY,maxX,maxY" text for property editors. ConvertTo
 * writes four invariant-culture numbers, and ConvertFrom splits on commas and reads them back into
 * the matching corner fields. Strings with fewer than four fields, and any type other than string,
 * go to the base converter.
 */
namespace Valnelio.Vector
{
    using System;
    using System.Text;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// 提供包围盒2d转换器
    /// </summary>
    public class SBox2dConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// 是否可以将此转换器从指定的类型
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepting string lets a property grid take four comma-separated numbers typed for an
            // SBox2d.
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
            // A null value or a non-string skips parsing and goes to the base converter.
            string s = value as string;
            if (s != null)
            {
                try
                {
                    // Fields after the fourth are ignored, and Split does no quoting, so each
                    // comma starts a new field.
                    string[] vals = s.Split(new char[] { ',' });
                    // A string with fewer than four fields is not parsed and falls through to the
                    // base converter below.
                    if (vals.Length >= 4)
                    {
                        // The fields are assigned through MinX and the other setters with no
                        // ordering check, so "10,0,0,5" gives MinX 10 and MaxX 0, a box IsEmpty
                        // reports as empty.
                        SBox2d box = new SBox2d();
                        double valXMin = 0;
                        // Field 0 is MinX, 1 is MinY, 2 is MaxX and 3 is MaxY, which matches the
                        // order ConvertTo writes.
                        double.TryParse(vals[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valXMin);
                        box.MinX = valXMin;
                        double valXMax = 0;
                        // Each TryParse that fails leaves 0: "a,0,10,5" gives MinX 0. The culture
                        // argument is not used for parsing.
                        double.TryParse(vals[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valXMax);
                        box.MaxX = valXMax;
                        double valYMin = 0;
                        double.TryParse(vals[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valYMin);
                        box.MinY = valYMin;
                        double valYMax = 0;
                        double.TryParse(vals[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valYMax);
                        box.MaxY = valYMax;
                        return box;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }
            // This covers non-strings and strings that are too short; the base TypeConverter
            // raises NotSupportedException for a string.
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
            // Only an SBox2d going to string is handled here; other pairs go to the base
            // converter.
            if ((destinationType == typeof(string)) && (value != null) && (value is SBox2d))
            {
                SBox2d vecTmp = (SBox2d)value;
                StringBuilder str = new StringBuilder();
                // Written in the invariant culture, so a ',' decimal mark never breaks reading the
                // text back.
                str.Append(vecTmp.MinX.ToString(CultureInfo.InvariantCulture));
                // The comma has to be the same separator that ConvertFrom splits on.
                str.Append(",");
                str.Append(vecTmp.MinY.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MaxX.ToString(CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(vecTmp.MaxY.ToString(CultureInfo.InvariantCulture));
                return str.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
