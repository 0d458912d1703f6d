/*
 * A float sphere used for bounding and picking: Circumscribe fits it around a box, Intersect
 * solves a line against it, and PointInside tests containment. SSphereFConverter maps it to and
 * from "x, y, z, r" text for property editing.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Valnelio.Vector
{
    [TypeConverter(typeof(SSphereFConverter))]
    public struct SSphereF
    {
        SVec3f _Center;
        float _Radius;

        public SSphereF(SVec3f center, float radius)
        {
            _Center = center;
            _Radius = radius;
        }

        public SVec3f Center
        {
            get { return _Center; }
            set { _Center = value; }
        }

        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        /// <summary>
        /// The radius is half the box diagonal, so every corner lies on the sphere: a box of size
        /// 2, 3, 6 has diagonal 7 and radius 3.5. An empty box throws, since its Center and Size
        /// would not describe a real region.
        /// </summary>
        public void Circumscribe(SBox3f box)
        {
            if(box.IsEmpty())
                throw new Exception("box IsEmpty");

            _Center = box.Center;
            SVec3f size = box.Size;
            _Radius = (float)Math.Sqrt(size.X * size.X + size.Y * size.Y + size.Z * size.Z) / 2;
        }

        /// <summary>
        /// Returns only the nearer of the two crossing points.
        /// </summary>
        public bool Intersect(SLineF l, ref SVec3f intersection)
        {
            SVec3f exit = new SVec3f();
            return Intersect(l, ref intersection, ref exit);
        }

        /// <summary>
        /// Points on the line are Position + t * Direction; with Direction normalized the quadratic
        /// in t has leading coefficient 1, b = 2 d·(p - c) and c = |p - c|² - r², here expanded
        /// term by term.
        /// </summary>
        public bool Intersect(SLineF l, ref SVec3f enter, ref SVec3f exit)
        {
            SVec3f linePos = l.Position;
            SVec3f lineDir = l.Direction;

            lineDir.Normalize();
            SVec3f center = Center;
            float radius = Radius;

            float b = (float)(2.0 * ((linePos.Dot(lineDir)) - (center.Dot(lineDir))));
            float c = (float)((linePos[0] * linePos[0]) +
                (linePos[1] * linePos[1]) +
                (linePos[2] * linePos[2]) +
                ((center[0] * center[0]) +
                (center[1] * center[1]) +
                (center[2] * center[2])) -
                (2.0 * linePos.Dot(center)) -
                (radius * radius));

            // A negative discriminant means the line misses and enter and exit are left untouched;
            // zero means a tangent, giving enter equal to exit.
            float discriminant = (b * b) - (4.0f * c);
            if (discriminant >= 0.0)
            {
                float root1 = (-b + (float)Math.Sqrt(discriminant)) / 2.0f;  //也是个distance
                float root2 = (-b - (float)Math.Sqrt(discriminant)) / 2.0f;  //也是个distance
                // root1 is never smaller than root2 because the square root is non-negative, so
                // the swap puts the nearer distance first whenever they differ. Example: Position
                // (0, 0, -5), Direction (0, 0, 1), center at origin, radius 1 gives b = -10, c =
                // 24, discriminant 4, roots 4 and 6, so enter is (0, 0, -1) and exit (0, 0, 1).
                if (root1 > root2)
                {
                    float temp = root2;
                    root2 = root1;
                    root1 = temp;
                }

                // The line runs both ways from Position, so a negative root places enter behind
                // it.
                enter = linePos + lineDir * root1;
                exit = linePos + lineDir * root2;
                return true;
            }

            return false;
        }

        public bool PointInside(SVec3f p)
        {
            // Strict comparison: a point exactly on the surface counts as outside.
            return ((p - _Center).Length < _Radius);
        }

    }

    public class SSphereFConverter : ExpandableObjectConverter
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
                    // Needs at least four comma segments, read as x, y, z and radius; extras are
                    // ignored and any segment that fails to parse becomes 0.
                    string[] segments = text.Split(',');

                    // IMPORTANT: VisualStudio.NET design-time sometimes calls code
                    // when it really shouldn't, and in this case it calls the TypeConverter
                    // when the dialog is still being pieced together, so the strings are either
                    // empty or don't quite contains what should be in the string when the
                    // dialog (and its widgets) are completely built.
                    if((segments.Length >= 4))
                    {
                        SVec3f center = new SVec3f();
                        float radius = 0;
                        // X value.
                        float n1 = 0;
                        float.TryParse(segments[ 0 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n1);

                        // Y value.
                        float n2 = 0;
                        float.TryParse(segments[ 1 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n2);

                        // Z value.
                        float n3 = 0;
                        float.TryParse(segments[ 2 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n3);


                        // Radius value.
                        float n4 = 0;
                        float.TryParse(segments[ 3 ].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out n4);
                        center.X = n1;
                        center.Y = n2;
                        center.Z = n3;
                        radius = n4;

                        return new SSphereF(center, radius);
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
            if ((destinationType == typeof(string)) && value != null && (value is SSphereF))
            {
                SSphereF val = (SSphereF)value;

                SVec3f center = val.Center;
                float radius = val.Radius;
                // The ", " separator parses back through ConvertFrom because each segment is
                // trimmed before parsing.
                return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", center.X, center.Y, center.Z, radius);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
