/*
 * Represents a line in single precision as a start point and a normalized direction. It answers
 * closest-point queries between the line and a point, or between two lines, and gives lines value
 * semantics for equality, hashing and ordering. A type converter reads and writes a line as six
 * comma-separated numbers: its origin and a second point on it.
 */
using System;

namespace Valnelio.Vector
{
    [System.ComponentModel.TypeConverter(typeof(Valnelio.Vector.SLineFConverter))]
    public struct SLineF : IComparable<SLineF>, IEquatable<SLineF>
    {
        /// <summary>
        /// The direction is the normalized vector from origin to point, so point only fixes the
        /// direction while origin becomes the stored start.
        /// </summary>
        public SLineF(SVec3f origin, SVec3f point)
        {
            pos = origin;
            dir = point - origin;
            dir.Normalize();
        }
        public void SetValue(SVec3f origin, SVec3f point)
        {
            pos = origin;
            dir = point - origin;
            dir.Normalize();
        }
        /// <summary>
        /// Returns false for parallel or antiparallel lines, and leaves the two points unchanged.
        /// </summary>
        public bool GetClosestPoints(SLineF line2, ref SVec3f ptOnThis, ref SVec3f ptOnLine2)
        {
            // Only exactly equal or exactly opposite directions, as judged by SVec3f equality, are
            // rejected here.
            if (line2.dir == this.dir)
                return false;
            if (line2.dir == this.dir * -1.0)
                return false;
            var pos1 = this.pos;
            var pos2 = line2.pos;
            var dir1 = this.dir;
            var dir2 = line2.dir;
            var norm_dir1 = dir1;
            norm_dir1.Normalize();
            float[] vecA = new float[] { dir2[0] - (norm_dir1[0] * (dir1[0] * dir2[0] + dir1[1] * dir2[1] + dir1[2] * dir2[2])), dir2[1] - (norm_dir1[1] * (dir1[0] * dir2[0] + dir1[1] * dir2[1] + dir1[2] * dir2[2])), dir2[2] - (norm_dir1[2] * (dir1[0] * dir2[0] + dir1[1] * dir2[1] + dir1[2] * dir2[2])) };
            float[] vecB = new float[] { pos2[0] - pos1[0] + norm_dir1[0] * (dir1[0] * pos1[0] + dir1[1] * pos1[1] + dir1[2] * pos1[2]),
                pos2[1] - pos1[1] + norm_dir1[1] * (dir1[0] * pos1[0] + dir1[1] * pos1[1] + dir1[2] * pos1[2]),
                pos2[2] - pos1[2] + norm_dir1[2] * (dir1[0] * pos1[0] + dir1[1] * pos1[1] + dir1[2] * pos1[2])};
            // k minimizes the length of vecB + k·vecA, using the least-squares step k =
            // −(B·A)/(A·A); since this line's direction is unit, as the constructor makes it, vecA
            // is the part of line2's direction perpendicular to it.
            var k = -(vecB[0] * vecA[0] + vecB[1] * vecA[1] + vecB[2] * vecA[2]) / (vecA[0] * vecA[0] + vecA[1] * vecA[1] + vecA[2] * vecA[2]);
            // The point on line2 is found first, and the point on this line is then its projection
            // through GetClosestPoint.
            ptOnLine2 = line2.Position + line2.Direction * k;
            ptOnThis = this.GetClosestPoint(ptOnLine2);
            return true;
        }
        public SVec3f GetClosestPoint(SVec3f point)
        {
            // d is the signed projection of point − pos onto dir; e.g. pos (0,0,0), dir (1,0,0)
            // and point (3,4,0) give d = 3 and the foot (3,0,0), so MinDistance returns 4.
            float d = (float)(point - pos).Dot(dir);
            float dirLength = (float)dir.Length;
            return pos + (dir * (d / dirLength));
        }
        public double MinDistance(SVec3f point)
        {
            return (GetClosestPoint(point) - point).Length;
        }
        public SVec3f Position { get { return pos; } }
        public SVec3f Direction { get { return dir; } }

        public override bool Equals(System.Object obj)
        {
            if (obj is SLineF)
            {
                var value = (SLineF)obj;
                return Equals(value);
            }
            return false;
        }
        public override int GetHashCode()
        {

            // Mixes both fields by scaling the direction with the origin's distance from zero, so
            // lines that are Equal share a hash.
            return (dir * pos.Length).GetHashCode();
        }
        public override string ToString()
        {
            return " [dir]" + dir.ToString() + " [pos]" + pos.ToString();
        }

        public int CompareTo(SLineF value)
        {
            if (Equals(value))
            {
                return 0;
            }
            // Lines that are not equal are ordered by comparing the same scaled vectors through
            // SVec3f.CompareTo.
            return (dir * pos.Length).CompareTo(value.dir * value.pos.Length);
        }
        public bool Equals(SLineF line)
        {
            return (dir == line.dir) && (pos == line.pos);
        }
        SVec3f pos;
        SVec3f dir;
    }
    public class SLineFConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only string input is parsed here; other values go to the base converter at the end.
            var parse_data = value as string;
            if (parse_data != null)
            {
                try
                {
                    var ret = parse_data.Split(',');
                    // The six fields are x0, y0, z0 of the origin and then x1, y1, z1 of a second
                    // point; extra fields are ignored, and fewer fields fall through to the base
                    // converter.
                    if (ret.Length >= 6)
                    {
                        var pos = new SVec3f();
                        var point = new SVec3f();
                        float x0 = 0;
                        // The invariant culture makes '.' the decimal separator whatever culture
                        // is passed; a field that fails to parse stays 0 because TryParse writes 0
                        // on failure.
                        float.TryParse(ret[0].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x0);
                        float y0 = 0;
                        float.TryParse(ret[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y0);
                        float z0 = 0;
                        float.TryParse(ret[2].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out z0);
                        float x1 = 0;
                        float.TryParse(ret[3].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x1);
                        float y1 = 0;
                        float.TryParse(ret[4].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y1);
                        float z1 = 0;
                        float.TryParse(ret[5].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out z1);
                        pos.X = x0;
                        pos.Y = y0;
                        pos.Z = z0;
                        point.X = x1;
                        point.Y = y1;
                        point.Z = z1;
                        // The constructor normalizes point − origin, so "0,0,0,0,0,5" gives a line
                        // along +Z.
                        return new SLineF(pos, point);
                    }
                }
                catch
                {
                    // Any exception raised while splitting or building is replaced with an
                    // ArgumentException that carries the input text.
                    throw new System.ArgumentException(string.Format(culture, "Can not convert '{0}' type Person", parse_data));
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value != null) && (value is SLineF))
            {
                var line = (SLineF)value;
                var p0 = line.Position;
                // Writes the origin and a point 10 units along the direction. This pairs with
                // ConvertFrom, which rebuilds the same line from these six numbers.
                var p1 = line.Position + line.Direction * 10;
                // Formatting with the invariant culture matches the parsing side, so the text
                // reads back the same whatever culture the caller uses.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}", p0.X, p0.Y, p0.Z, p1.X, p1.Y, p1.Z);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
