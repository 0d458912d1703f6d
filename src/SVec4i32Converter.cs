using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
    /// <summary>
    /// Lets a designer property grid show an SVec4i32 as "X,Y,Z,W" text and expand it into its four
    /// components.
    /// </summary>
    public class SVec4i32Converter : ExpandableObjectConverter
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
            string text = value as string;
            if (text != null)
            {
                try
                {
                    string[] segments = text.Split(',');

                    // IMPORTANT: VisualStudio.NET design-time sometimes calls code
                    // when it really shouldn't, and in this case it calls the TypeConverter
                    // when the dialog is still being pieced together, so the strings are either
                    // empty or don't quite contains what should be in the string when the
                    // dialog (and its widgets) are completely built.
                    if( (segments.Length >= 4) )
                    {
                        SVec4i32 val = new SVec4i32();

                        // X value.
                        int n1 = 0;
                        // A segment that fails to parse leaves its component at 0 instead of
                        // raising, so "1,a,3,4" gives (1,0,3,4).
                        Int32.TryParse(segments[ 0 ].Trim(), NumberStyles.Integer, culture, out n1);

                        // Y value.
                        int n2 = 0;
                        Int32.TryParse(segments[ 1 ].Trim(), NumberStyles.Integer, culture, out n2);

                        // Z value.
                        int n3 = 0;
                        Int32.TryParse(segments[ 2 ].Trim(), NumberStyles.Integer, culture, out n3);


                        // W value.
                        int n4 = 0;
                        Int32.TryParse(segments[ 3 ].Trim(), NumberStyles.Integer, culture, out n4);

                        val.X = n1;
                        val.Y = n2;
                        val.Z = n3;
                        val.W = n4;

                        return val;
                    }
                }
                catch
                {
                    throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", value));
                }
            }

            // Strings with fewer than four segments fall through to the base converter, which does
            // not accept a string source.
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null) && (value is SVec4i32))
            {
                SVec4i32 val = (SVec4i32)value;
                // Writing with the same culture used for parsing lets the text round-trip through
                // ConvertFrom.
                return val.X.ToString(culture) + "," + val.Y.ToString(culture) + "," + val.Z.ToString(culture) + "," + val.W.ToString(culture);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
