/*
 * Converts SBox1d values to and from "min,max" text for property editors. ConvertFrom and
 * ConvertTo agree on comma-separated fields in the invariant culture, so a value written out can
 * be read back. Strings with too few fields, and any type other than string, go to the base
 * converter.
 */
namespace Valnelio.Vector
{
    using System;
    using System.Text;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// 提供数轴转换器
    /// </summary>
    public class SBox1dConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// 是否可以将此转换器从指定的类型
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Saying yes for string lets a property grid accept typed "min,max" text for an
            // SBox1d.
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
            // A null value or a non-string fails this cast and goes straight to the base converter
            // below.
            string s = value as string;
            if (s != null)
            {
                try
                {
                    // Split does no quoting or escaping, and fields after the second are ignored,
                    // so "1.5, 4, 9" gives Min 1.5 and Max 4 once each field is trimmed.
                    string[] vals = s.Split(new char[] { ',' });
                    if (vals.Length >= 2)
                    {
                        SBox1d box = new SBox1d();
                        // Field 0 is Min and field 1 is Max, the order ConvertTo writes.
                        double valMin = 0;
                        // A field that fails to parse leaves 0 instead of raising an error, so
                        // "abc,4" gives Min 0 and Max 4. The culture argument plays no part in
                        // parsing.
                        double.TryParse(vals[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valMin);
                        box.Min = valMin;
                        double valMax = 0;
                        double.TryParse(vals[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valMax);
                        box.Max = valMax;
                        return box;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }
            // Non-strings and strings with fewer than two fields end here; the base TypeConverter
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
            // Only an SBox1d going to string is handled here; every other pair goes to the base
            // converter.
            if ((destinationType == typeof(string)) && (value != null) && (value is SBox1d))
            {
                SBox1d vecTmp = (SBox1d)value;
                StringBuilder str = new StringBuilder();
                // Written in the invariant culture, so a ',' decimal mark never meets the ','
                // between fields.
                str.Append(vecTmp.Min.ToString(CultureInfo.InvariantCulture));
                // This separator has to be the same character that ConvertFrom splits on.
                str.Append(",");
                str.Append(vecTmp.Max.ToString(CultureInfo.InvariantCulture));
                return str.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
