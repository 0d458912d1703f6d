using System;
using System.ComponentModel;
using System.Globalization;


namespace Valnelio.Vector
{
	/// <summary>
	/// Converts an SSphereD to and from text with four numbers: the centre X, Y, Z, then the
	/// radius.
	/// </summary>
	public class SSphereDConverter : ExpandableObjectConverter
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
			string strValue;
			if ((strValue = value as string) != null)
			{
				try
				{
					// 解析文字串	
					string[] strArray1 = strValue.Split(',');
					// With fewer than four parts the text goes to the base converter. Extra parts
					// are ignored.
					if (strArray1.Length >= 4)
					{
						SVec3d center = new SVec3d();
						double radius = 0;
						double doubleValue;

						// A field that fails to parse leaves the value at 0.
						doubleValue = 0;
						double.TryParse(strArray1[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.X = doubleValue;

						doubleValue = 0;
						double.TryParse(strArray1[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.Y = doubleValue;

						doubleValue = 0;
						double.TryParse(strArray1[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue);
						center.Z = doubleValue;

						// A failed parse sets the radius to 0.
						double.TryParse(strArray1[3].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out radius);

						SSphereD l = new SSphereD(center, radius);
						return l;
					}
				}
				catch
				{
					// Exceptions, including the constructor's radius check, surface as an
					// ArgumentException.
					throw new ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", new object[] { (string)value }));
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value is SSphereD)
			{
				SSphereD l = (SSphereD)value;

				SVec3d v1 = l.Center;
				double v2 = l.Radius;

				// The output uses ", " separators and the invariant culture.
				return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}",
				v1.X, v1.Y, v1.Z, v2);

			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
