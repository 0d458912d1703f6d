/*
 * Parses "X,Y,Z" text into an SVec3d and writes one back, with ConvertTo and ConvertFrom using the
 * same comma-separated layout. Strings with fewer than three fields, and any type other than
 * string, go to the base converter.
 */
namespace Valnelio.Vector
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Converts SVec3d to and from "X,Y,Z" text for property editors, in the invariant culture.
    /// </summary>
    public class SVec3dConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// 是否可以将此转换器从指定的类型
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepting string lets a property grid take typed coordinates for an SVec3d.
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
                    // Fields after the third are ignored: "1, 2, 3, 4" gives (1,2,3) once each
                    // field is trimmed.
                    string[] vals = s.Split(new char[] { ',' });
                    // A string with fewer than three fields is not parsed and falls through to the
                    // base converter below.
                    if (vals.Length >= 3)
                    {
                        SVec3d vector = new SVec3d();
                        double valX = 0;
                        // A field that fails to parse leaves 0, so "a,2,3" gives (0,2,3). The
                        // culture argument is not used for parsing.
                        double.TryParse(vals[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valX);
                        vector.X = valX;
                        double valY = 0;
                        double.TryParse(vals[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valY);
                        vector.Y = valY;
                        double valZ = 0;
                        double.TryParse(vals[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valZ);
                        vector.Z = valZ;
                        return vector;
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
            // Only an SVec3d going to string is handled here.
            if ((destinationType == typeof(string)) && (value != null) && (value is SVec3d))
            {
                SVec3d vecTmp = (SVec3d)value;
                // Uses the same field order and invariant culture that ConvertFrom expects.
                return vecTmp.X.ToString(CultureInfo.InvariantCulture) + "," + vecTmp.Y.ToString(CultureInfo.InvariantCulture) + "," + vecTmp.Z.ToString(CultureInfo.InvariantCulture);
            }
            // Other destination types are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
