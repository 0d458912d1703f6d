/*
 * Converts SVec2i32 to and from an "X,Y" string and, through ExpandableObjectConverter, shows X
 * and Y as child properties.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector {
    public class SVec2i32Converter : ExpandableObjectConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) {
                try {
                    // Only the first two comma-separated parts are read, trimmed and parsed with
                    // the given culture; extra parts are ignored, and a string with fewer than two
                    // parts goes to the base converter.
                    string[] v = ((string)value).Split(new Char[] { ',' });
                    if (v.Length >= 2) {
                        SVec2i32 vv = new SVec2i32();
                        Int32 x = 0;
                        // A failed parse leaves 0 instead of raising an error.
                        Int32.TryParse(v[0].Trim(), NumberStyles.Integer, culture, out x);
                        Int32 y = 0;
                        Int32.TryParse(v[1].Trim(), NumberStyles.Integer, culture, out y);
                        vv.X = x;
                        vv.Y = y;
                        return vv;
                    }
                }
                catch {
                    // Any exception raised while splitting or parsing is replaced by an
                    // ArgumentException that carries the input value.
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string) && value != null && value is SVec2i32) {
                SVec2i32 v = (SVec2i32)value;
                // The output is "X,Y", the same format ConvertFrom splits on.
                return v.X.ToString(culture) + "," + v.Y.ToString(culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
