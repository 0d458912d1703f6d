/*
 * Converts between SVec2s and text of the form "x,y" for component-model editing, using the
 * caller's culture in both directions rather than the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
	/// <summary>
	/// Implements the SVec2sConverter
	/// </summary>
	public class SVec2sConverter : ExpandableObjectConverter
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
                    string[] vs = v.Split(new char[] { ',' });
                    if (vs.Length >= 2)
                    {
                        SVec2s p = new SVec2s();
						short x = 0;
						// Only integers within the short range parse; "1.5" or "40000" fails and
						// leaves that coordinate at 0, so "3,1.5" gives X 3 and Y 0.
						short.TryParse(vs[0].Trim(),NumberStyles.Integer,culture,out x);
						short y = 0;
						short.TryParse(vs[1].Trim(),NumberStyles.Integer,culture,out y);
						p.X = x;
						p.Y = y;
                        return p;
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
			if (destinationType == typeof(string) && value != null && value is SVec2s)
			{
				SVec2s p = (SVec2s)value;
				// Reading this text back needs the same culture, since both directions pass
				// culture through; a null culture falls back to the current culture.
				return p.X.ToString(culture) + "," + p.Y.ToString(culture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
