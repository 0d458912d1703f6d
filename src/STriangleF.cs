using System;

namespace Valnelio.Vector
{
    public struct STriangleF
    {
        private SVec3f _a;
        private SVec3f _b;
        private SVec3f _c;

        public STriangleF(SVec3f a, SVec3f b, SVec3f c)
        {
            _a = a;
            _b = b;
            _c = c;
        }

        public SVec3f A
        {
            get { return _a; }
            set { _a = value; }
        }

        public SVec3f B
        {
            get { return _b; }
            set { _b = value; }
        }

        public SVec3f C
        {
            get { return _c; }
            set { _c = value; }
        }

        /// <summary>
        /// A new plane is built from the three vertices on each read. Its direction therefore
        /// follows the current vertex order, and changing A, B or C changes it.
        /// </summary>
        public SVec3f Normal
        {
            get
            {
                SPlaneF p = new SPlaneF(_a, _b, _c);
                return p.Normal;
            }
        }

        /// <summary>
        /// 頂点pと三角形の距離を返す。
        /// </summary>
        public float GetDistance(SVec3f p)
        {
            float d = float.MaxValue;
            SVec3f p0;

            SVec3f[] vv = new SVec3f[3];
            vv[0] = _a;
            vv[1] = _b;
            vv[2] = _c;

            SPlaneF plane = new SPlaneF(_a, _b, _c);

            p0 = new SVec3f();
            SVec3f n = Normal;
            SLineF line = new SLineF(p, p + n);

            if (plane.Intersect(line, ref p0))
            {
                int i;
                for (i = 0; i < 3; i++)
                {
                    // Each side plane contains one edge and the normal direction, so the order of
                    // the triangle's vertices sets which side counts as inside. All three must
                    // agree for the foot to be inside.
                    SPlaneF p2 = new SPlaneF(vv[i], vv[i] + n, vv[(i + 1) % 3]);
                    if (p2.IsInHalfSpace(p0) == false)
                        break;
                }
                // The loop variable is declared outside the loop because i == 3 means no side
                // plane rejected the foot.
                if (i == 3)
                {
                    d = (float)System.Math.Abs(plane.GetDistance(p));
                }
                else
                {
                    for (int k = 0; k < 3; k++)
                    {
                        float dd = GetDistance(p, vv[k], vv[(k+1)%3]);
                        if (dd < d)
                            d = dd;
                    }
                }
            }
            else
            {
                return 0f;
            }

            return d;
        }

        /// <summary>
        /// This returns the distance from p to segment p1-p2. The two planes have normals along and
        /// against the segment and pass through its ends, so they bound the slab where the
        /// perpendicular foot lies inside the segment. Outside that slab, the nearer endpoint is
        /// used. For example, with p1=(0,0,0), p2=(2,0,0) and p=(3,1,0), the result is |p-p2| = √2.
        /// </summary>
        public static float GetDistance(SVec3f p, SVec3f p1, SVec3f p2)
        {
            SVec3f l = p2 - p1;
            SPlaneF plane1 = new SPlaneF(l, p1);
            SPlaneF plane2 = new SPlaneF(l * -1d, p2);

            if (plane1.IsInHalfSpace(p) && plane2.IsInHalfSpace(p))
            {
                SLineF line = new SLineF(p1, p2);
                return (float)(line.GetClosestPoint(p) - p).Length;
            }

            float d1, d2;
            d1 = (float)(p - p1).Length;
            d2 = (float)(p - p2).Length;


            if (d1 < d2)
                return d1;
            else
                return d2;
        }

        /// <summary>
        /// This is the distance between two triangles, measured as the smallest segment-to-triangle
        /// distance over each triangle's three edges against the other triangle. When the triangles
        /// cross, a crossing edge gives zero.
        /// </summary>
        public float GetDistance(STriangleF t)
        {
            float d = float.MaxValue;
            SVec3f[] ap = new SVec3f[3];
            ap[0] = t.A;
            ap[1] = t.B;
            ap[2] = t.C;

            for (int i = 0; i < 3; i++)
            {
                float dd = GetDistance(ap[i], ap[(i + 1) % 3]);
                if (dd < d)
                    d = dd;
            }

            ap[0] = _a;
            ap[1] = _b;
            ap[2] = _c;
            for (int i = 0; i < 3; i++)
            {
                float dd = t.GetDistance(ap[i], ap[(i + 1) % 3]);
                if (dd < d)
                    d = dd;
            }

            return d;
        }

        /// <summary>
        /// This tolerance is shared by the segment-segment parallel check and the segment-triangle
        /// near-parallel check. Changing it moves both thresholds.
        /// </summary>
        private static float gs_fTolerance = 1e-06f;

        /// <summary>
        /// This returns the squared distance from p1 to the triangle and writes the closest point's
        /// coordinates through the refs. The closest point is _a + pfSParam·(_b-_a) +
        /// pfTParam·(_c-_a), and both parameters stay within [0,1] with a sum of at most 1. For
        /// example, take _a=(0,0,0), _b=(1,0,0), _c=(0,1,0) and p1=(0.2,0.3,1). Then fDet=1, s=0.2,
        /// t=0.3, the point falls in region 0, and the squared distance is 1.0.
        /// </summary>
        public float GetDistanceSqr(SVec3f p1, ref float pfSParam, ref float pfTParam)
        {
            SVec3f diff = _a - p1;
            SVec3f edge0 = _b - _a;
            SVec3f edge1 = _c - _a;
            float m_fA00 = (float)edge0.LengthSquare;
            float m_fA01 = (float)edge0.Dot(edge1);
            float m_fA11 = (float)edge1.LengthSquare;
            float m_fB0 = (float)diff.Dot(edge0);
            float m_fB1 = (float)diff.Dot(edge1);

            float fC = (float)diff.LengthSquare;
            // fDet is |e0|²|e1|² - (e0·e1)², which is zero for a triangle with no area. Region 0
            // divides by it. fS and fT are still unscaled here, meaning they are multiplied by
            // fDet.
            float fDet = (float)Math.Abs(m_fA00 * m_fA11 - m_fA01 * m_fA01);
            float fS = m_fA01 * m_fB1 - m_fA11 * m_fB0;
            float fT = m_fA01 * m_fB0 - m_fA00 * m_fB1;
            float fSqrDist;

            // The region numbers refer to the seven parts of the (s,t) plane around the triangle.
            // Regions 0, 3, 4 and 5 satisfy s + t ≤ 1, and the rest lie beyond the _b-_c edge.
            // Each side region clamps the point to one edge or corner.
            if (fS + fT <= fDet)
            {
                if (fS < 0.0f)
                {
                    if (fT < 0.0f)  // region 4
                    {
                        if (m_fB0 < 0.0f)
                        {
                            fT = 0.0f;
                            if (-m_fB0 >= m_fA00)
                            {
                                fS = 1.0f;
                                fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                            }
                            else
                            {
                                fS = -m_fB0 / m_fA00;
                                fSqrDist = m_fB0 * fS + fC;
                            }
                        }
                        else
                        {
                            fS = 0.0f;
                            if (m_fB1 >= 0.0f)
                            {
                                fT = 0.0f;
                                fSqrDist = fC;
                            }
                            else if (-m_fB1 >= m_fA11)
                            {
                                fT = 1.0f;
                                fSqrDist = m_fA11 + (2.0f) * m_fB1 + fC;
                            }
                            else
                            {
                                fT = -m_fB1 / m_fA11;
                                fSqrDist = m_fB1 * fT + fC;
                            }
                        }
                    }
                    else  // region 3
                    {
                        fS = 0.0f;
                        if (m_fB1 >= 0.0f)
                        {
                            fT = 0.0f;
                            fSqrDist = fC;
                        }
                        else if (-m_fB1 >= m_fA11)
                        {
                            fT = 1.0f;
                            fSqrDist = m_fA11 + (2.0f) * m_fB1 + fC;
                        }
                        else
                        {
                            fT = -m_fB1 / m_fA11;
                            fSqrDist = m_fB1 * fT + fC;
                        }
                    }
                }
                else if (fT < 0.0f)  // region 5
                {
                    fT = 0.0f;
                    if (m_fB0 >= 0.0f)
                    {
                        fS = 0.0f;
                        fSqrDist = fC;
                    }
                    else if (-m_fB0 >= m_fA00)
                    {
                        fS = 1.0f;
                        fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                    }
                    else
                    {
                        fS = -m_fB0 / m_fA00;
                        fSqrDist = m_fB0 * fS + fC;
                    }
                }
                else  // region 0
                {
                    // minimum at interior point
                    float fInvDet = 1.0f / fDet;
                    fS *= fInvDet;
                    fT *= fInvDet;
                    fSqrDist = fS * (m_fA00 * fS + m_fA01 * fT + (2.0f) * m_fB0) +
                        fT * (m_fA01 * fS + m_fA11 * fT + (2.0f) * m_fB1) + fC;
                }
            }
            else
            {
                // In regions 2 and 6, the closest point lies on edge _b-_c or on one of the two
                // edges that meet at the nearer corner. Comparing fTmp0 with fTmp1 compares the
                // slope of the distance along each edge to decide which one holds the minimum.
                float fTmp0, fTmp1, fNumer, fDenom;

                if (fS < 0.0f)
                {
                    // region 2
                    fTmp0 = m_fA01 + m_fB0;
                    fTmp1 = m_fA11 + m_fB1;
                    if (fTmp1 > fTmp0)
                    {
                        fNumer = fTmp1 - fTmp0;
                        fDenom = m_fA00 - (2.0f) * m_fA01 + m_fA11;
                        if (fNumer >= fDenom)
                        {
                            fS = 1.0f;
                            fT = 0.0f;
                            fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                        }
                        else
                        {
                            fS = fNumer / fDenom;
                            fT = 1.0f - fS;
                            fSqrDist = fS * (m_fA00 * fS + m_fA01 * fT + (2.0f) * m_fB0) +
                                fT * (m_fA01 * fS + m_fA11 * fT + (2.0f) * m_fB1) + fC;
                        }
                    }
                    else
                    {
                        fS = 0.0f;
                        if (fTmp1 <= 0.0f)
                        {
                            fT = 1.0f;
                            fSqrDist = m_fA11 + (2.0f) * m_fB1 + fC;
                        }
                        else if (m_fB1 >= 0.0f)
                        {
                            fT = 0.0f;
                            fSqrDist = fC;
                        }
                        else
                        {
                            fT = -m_fB1 / m_fA11;
                            fSqrDist = m_fB1 * fT + fC;
                        }
                    }
                }
                else if (fT < 0.0f)
                {
                    // region 6
                    fTmp0 = m_fA01 + m_fB1;
                    fTmp1 = m_fA00 + m_fB0;
                    if (fTmp1 > fTmp0)
                    {
                        fNumer = fTmp1 - fTmp0;
                        fDenom = m_fA00 - (2.0f) * m_fA01 + m_fA11;
                        if (fNumer >= fDenom)
                        {
                            fT = 1.0f;
                            fS = 0.0f;
                            fSqrDist = m_fA11 + (2.0f) * m_fB1 + fC;
                        }
                        else
                        {
                            fT = fNumer / fDenom;
                            fS = 1.0f - fT;
                            fSqrDist = fS * (m_fA00 * fS + m_fA01 * fT + (2.0f) * m_fB0) +
                                fT * (m_fA01 * fS + m_fA11 * fT + (2.0f) * m_fB1) + fC;
                        }
                    }
                    else
                    {
                        fT = 0.0f;
                        if (fTmp1 <= 0.0f)
                        {
                            fS = 1.0f;
                            fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                        }
                        else if (m_fB0 >= 0.0f)
                        {
                            fS = 0.0f;
                            fSqrDist = fC;
                        }
                        else
                        {
                            fS = -m_fB0 / m_fA00;
                            fSqrDist = m_fB0 * fS + fC;
                        }
                    }
                }
                else
                {
                    // region 1
                    fNumer = m_fA11 + m_fB1 - m_fA01 - m_fB0;
                    if (fNumer <= 0.0f)
                    {
                        fS = 0.0f;
                        fT = 1.0f;
                        fSqrDist = m_fA11 + (2.0f) * m_fB1 + fC;
                    }
                    else
                    {
                        fDenom = m_fA00 - (2.0f) * m_fA01 + m_fA11;
                        if (fNumer >= fDenom)
                        {
                            fS = 1.0f;
                            fT = 0.0f;
                            fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                        }
                        else
                        {
                            fS = fNumer / fDenom;
                            fT = 1.0f - fS;
                            fSqrDist = fS * (m_fA00 * fS + m_fA01 * fT + (2.0f) * m_fB0) +
                                fT * (m_fA01 * fS + m_fA11 * fT + (2.0f) * m_fB1) + fC;
                        }
                    }
                }
            }

            pfSParam = fS;
            pfTParam = fT;

            // Abs removes a small negative result caused by float rounding in the expanded
            // quadratic.
            return (float)Math.Abs(fSqrDist);
        }

        /// <summary>
        /// This returns the squared distance between segment a1-a2 and segment b1-b2. pfSegP0
        /// receives the position along a1→a2 and pfSegP1 receives the position along b1→b2. Both
        /// are clamped to [0,1].
        /// </summary>
        public static float GetDistanceSqr(SVec3f a1, SVec3f a2, SVec3f b1, SVec3f b2,
            ref float pfSegP0, ref float pfSegP1)
        {
            SVec3f kDiff = a1 - b1;
            SVec3f kP1mP0 = a2 - a1;
            SVec3f kQ1mQ0 = b2 - b1;
            float m_fA00 = (float)kP1mP0.LengthSquare;
            float m_fA01 = (float)(-kP1mP0.Dot(kQ1mQ0));
            float m_fA11 = (float)kQ1mQ0.LengthSquare;
            float m_fB0 = (float)kDiff.Dot(kP1mP0);

            // t = x[0], s = x[1]
            float fC = (float)kDiff.LengthSquare;
            // fDet is zero when the segments are parallel or one of them has zero length. Below
            // gs_fTolerance, the parallel branch is used so that the method does not divide by a
            // value near zero.
            float fDet = (float)Math.Abs(m_fA00 * m_fA11 - m_fA01 * m_fA01);
            float fB1, fS, fT, fSqrDist, fTmp;
            // The nine region numbers cover the (s,t) square. Region 0 is the inside. The side
            // regions clamp one parameter to 0 or 1 and then solve for the other. The corner
            // regions try the two edges that meet at that corner.
            if (fDet >= gs_fTolerance)
            {
                // line segments are not parallel
                fB1 = (float)(-kDiff.Dot(kQ1mQ0));
                fS = m_fA01 * fB1 - m_fA11 * m_fB0;
                fT = m_fA01 * m_fB0 - m_fA00 * fB1;

                // region 0
                if (fS >= 0f)
                {
                    if (fS <= fDet)
                    {
                        if (fT >= 0f)
                        {
                            if (fT <= fDet)  // region 0 (interior)
                            {
                                // minimum at two interior points of 3D lines
                                float fInvDet = (1.0f) / fDet;
                                fS *= fInvDet;
                                fT *= fInvDet;
                                fSqrDist = fS * (m_fA00 * fS + m_fA01 * fT + (2.0f) * m_fB0) +
                                    fT * (m_fA01 * fS + m_fA11 * fT + (2.0f) * fB1) + fC;
                            }
                            else  // region 3 (side)
                            {
                                fT = 1.0f;
                                fTmp = m_fA01 + m_fB0;
                                if (fTmp >= 0.0f)
                                {
                                    fS = 0.0f;
                                    fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                                }
                                else if (-fTmp >= m_fA00)
                                {
                                    fS = 1.0f;
                                    fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (fB1 + fTmp);
                                }
                                else
                                {
                                    fS = -fTmp / m_fA00;
                                    fSqrDist = fTmp * fS + m_fA11 + (2.0f) * fB1 + fC;
                                }
                            }
                        }
                        else  // region 7 (side)
                        {
                            fT = 0.0f;
                            if (m_fB0 >= 0.0f)
                            {
                                fS = 0.0f;
                                fSqrDist = fC;
                            }
                            else if (-m_fB0 >= m_fA00)
                            {
                                fS = 1.0f;
                                fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                            }
                            else
                            {
                                fS = -m_fB0 / m_fA00;
                                fSqrDist = m_fB0 * fS + fC;
                            }
                        }
                    }
                    else
                    {
                        if (fT >= 0.0f)
                        {
                            if (fT <= fDet)  // region (1) (side)
                            {
                                fS = 1.0f;
                                fTmp = m_fA01 + fB1;
                                if (fTmp >= 0.0f)
                                {
                                    fT = 0.0f;
                                    fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                                }
                                else if (-fTmp >= m_fA11)
                                {
                                    fT = 1.0f;
                                    fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (m_fB0 + fTmp);
                                }
                                else
                                {
                                    fT = -fTmp / m_fA11;
                                    fSqrDist = fTmp * fT + m_fA00 + (2.0f) * m_fB0 + fC;
                                }
                            }
                            else  // region 2 (corner)
                            {
                                fTmp = m_fA01 + m_fB0;
                                if (-fTmp <= m_fA00)
                                {
                                    fT = 1.0f;
                                    if (fTmp >= 0.0f)
                                    {
                                        fS = 0.0f;
                                        fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                                    }
                                    else
                                    {
                                        fS = -fTmp / m_fA00;
                                        fSqrDist = fTmp * fS + m_fA11 + (2.0f) * fB1 + fC;
                                    }
                                }
                                else
                                {
                                    fS = 1.0f;
                                    fTmp = m_fA01 + fB1;
                                    if (fTmp >= 0.0f)
                                    {
                                        fT = 0.0f;
                                        fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                                    }
                                    else if (-fTmp >= m_fA11)
                                    {
                                        fT = 1.0f;
                                        fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (m_fB0 + fTmp);
                                    }
                                    else
                                    {
                                        fT = -fTmp / m_fA11;
                                        fSqrDist = fTmp * fT + m_fA00 + (2.0f) * m_fB0 + fC;
                                    }
                                }
                            }
                        }
                        else  // region 8 (corner)
                        {
                            if (-m_fB0 < m_fA00)
                            {
                                fT = 0.0f;
                                if (m_fB0 >= 0.0f)
                                {
                                    fS = 0.0f;
                                    fSqrDist = fC;
                                }
                                else
                                {
                                    fS = -m_fB0 / m_fA00;
                                    fSqrDist = m_fB0 * fS + fC;
                                }
                            }
                            else
                            {
                                fS = 1.0f;
                                fTmp = m_fA01 + fB1;
                                if (fTmp >= 0.0f)
                                {
                                    fT = 0.0f;
                                    fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                                }
                                else if (-fTmp >= m_fA11)
                                {
                                    fT = 1.0f;
                                    fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (m_fB0 + fTmp);
                                }
                                else
                                {
                                    fT = -fTmp / m_fA11;
                                    fSqrDist = fTmp * fT + m_fA00 + (2.0f) * m_fB0 + fC;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (fT >= 0.0f)
                    {
                        if (fT <= fDet)  // region 5 (side)
                        {
                            fS = 0.0f;
                            if (fB1 >= 0.0f)
                            {
                                fT = 0.0f;
                                fSqrDist = fC;
                            }
                            else if (-fB1 >= m_fA11)
                            {
                                fT = 1.0f;
                                fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                            }
                            else
                            {
                                fT = -fB1 / m_fA11;
                                fSqrDist = fB1 * fT + fC;
                            }
                        }
                        else  // region 4 (corner)
                        {
                            fTmp = m_fA01 + m_fB0;
                            if (fTmp < 0.0f)
                            {
                                fT = 1.0f;
                                if (-fTmp >= m_fA00)
                                {
                                    fS = 1.0f;
                                    fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (fB1 + fTmp);
                                }
                                else
                                {
                                    fS = -fTmp / m_fA00;
                                    fSqrDist = fTmp * fS + m_fA11 + (2.0f) * fB1 + fC;
                                }
                            }
                            else
                            {
                                fS = 0.0f;
                                if (fB1 >= 0.0f)
                                {
                                    fT = 0.0f;
                                    fSqrDist = fC;
                                }
                                else if (-fB1 >= m_fA11)
                                {
                                    fT = 1.0f;
                                    fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                                }
                                else
                                {
                                    fT = -fB1 / m_fA11;
                                    fSqrDist = fB1 * fT + fC;
                                }
                            }
                        }
                    }
                    else  // region 6 (corner)
                    {
                        if (m_fB0 < 0.0f)
                        {
                            fT = 0.0f;
                            if (-m_fB0 >= m_fA00)
                            {
                                fS = 1.0f;
                                fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                            }
                            else
                            {
                                fS = -m_fB0 / m_fA00;
                                fSqrDist = m_fB0 * fS + fC;
                            }
                        }
                        else
                        {
                            fS = 0.0f;
                            if (fB1 >= 0.0f)
                            {
                                fT = 0.0f;
                                fSqrDist = fC;
                            }
                            else if (-fB1 >= m_fA11)
                            {
                                fT = 1.0f;
                                fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                            }
                            else
                            {
                                fT = -fB1 / m_fA11;
                                fSqrDist = fB1 * fT + fC;
                            }
                        }
                    }
                }
                pfSegP0 = fS;
                pfSegP1 = fT;
                return (float)Math.Abs(fSqrDist);
            }

            // line segments are parallel
            if (m_fA01 > 0.0f)
            {
                // direction vectors form an obtuse angle
                if (m_fB0 >= 0.0f)
                {
                    fS = 0.0f;
                    fT = 0.0f;
                    fSqrDist = fC;
                }
                else if (-m_fB0 <= m_fA00)
                {
                    fS = -m_fB0 / m_fA00;
                    fT = 0.0f;
                    fSqrDist = m_fB0 * fS + fC;
                }
                else
                {
                    // fB1 is only needed when the end of segment a passes beyond the near end of
                    // b. For that reason it is computed only in these branches.
                    fB1 = (float)(-kDiff.Dot(kQ1mQ0));
                    fS = 1.0f;
                    fTmp = m_fA00 + m_fB0;
                    if (-fTmp >= m_fA01)
                    {
                        fT = 1.0f;
                        fSqrDist = m_fA00 + m_fA11 + fC + (2.0f) * (m_fA01 + m_fB0 + fB1);
                    }
                    else
                    {
                        fT = -fTmp / m_fA01;
                        fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC + fT * (m_fA11 * fT + (2.0f) * (m_fA01 + fB1));
                    }
                }
            }
            else
            {
                // direction vectors form an acute angle
                if (-m_fB0 >= m_fA00)
                {
                    fS = 1.0f;
                    fT = 0.0f;
                    fSqrDist = m_fA00 + (2.0f) * m_fB0 + fC;
                }
                else if (m_fB0 <= 0.0f)
                {
                    fS = -m_fB0 / m_fA00;
                    fT = 0.0f;
                    fSqrDist = m_fB0 * fS + fC;
                }
                else
                {
                    fB1 = (float)(-kDiff.Dot(kQ1mQ0));
                    fS = 0.0f;
                    if (m_fB0 >= -m_fA01)
                    {
                        fT = 1.0f;
                        fSqrDist = m_fA11 + (2.0f) * fB1 + fC;
                    }
                    else
                    {
                        fT = -m_fB0 / m_fA01;
                        fSqrDist = fC + fT * ((2.0f) * fB1 + m_fA11 * fT);
                    }
                }
            }
            pfSegP0 = fS;
            pfSegP1 = fT;

            return (float)Math.Abs(fSqrDist);
        }

        /// <summary>
        /// Returns the distance between the segment p1-p2 and this triangle.
        /// </summary>
        public float GetDistance(SVec3f p1, SVec3f p2)
        {
            SVec3f ed00 = _a - p1;
            SVec3f ed10 = _b - _a;
            SVec3f ed20 = _c - _a;

            // These are the terms of the squared distance as a function of (L, s, t). The
            // off-diagonal terms with the segment direction are negated because that direction is
            // subtracted in the difference between the two points.
            float m_fA00 = (float)(p2 - p1).LengthSquare;
            float m_fA01 = (float)-(p2 - p1).Dot(ed10);
            float m_fA02 = (float)-(p2 - p1).Dot(ed20);
            float m_fA11 = (float)ed10.LengthSquare;
            float m_fA12 = (float)ed10.Dot(ed20);
            float m_fA22 = (float)ed20.Dot(ed20);
            float m_fB0 = (float)-ed00.Dot(p2 - p1);
            float m_fB1 = (float)ed00.Dot(ed10);
            float m_fB2 = (float)ed00.Dot(ed20);

            float pfS0 = 0f;
            float pfS1 = 0f;
            float pfS2 = 0f;
            float pfLParam = 0f;
            float pfSParam = 0f;
            float pfTParam = 0f;
            float pfSqrDist;

            SVec3f dir2 = ed10.Cross(ed20);
            float a30 = (float)dir2.LengthSquare;
            float dot03 = (float)(p2 - p1).Dot(dir2);

            // The segment counts as nearly parallel to the triangle's plane when its direction
            // makes almost no angle with the plane. The test is (d·n)² < 1e-6·|d|²·|n|², where d
            // is p2 - p1 and n is the cross product of the two edges. In that case the 3x3 system
            // below is treated as unreliable, and only edge and endpoint distances are compared.
            bool s_bDegenerate = dot03 * dot03 < gs_fTolerance * m_fA00 * a30;

            if (!s_bDegenerate)
            {
                // This solves for the point where the segment's line meets the triangle's plane,
                // using the adjugate of the symmetric 3x3 matrix. pfLParam is the position along
                // p1→p2. pfSParam and pfTParam give the point as _a + s·(_b-_a) + t·(_c-_a).
                float det012 = m_fA11 * m_fA22 - m_fA12 * m_fA12;
                float det012_01 = m_fA02 * m_fA12 - m_fA01 * m_fA22;
                float det012_02 = m_fA01 * m_fA12 - m_fA02 * m_fA11;
                float det012_11 = m_fA00 * m_fA22 - m_fA02 * m_fA02;
                float det012_12 = m_fA02 * m_fA01 - m_fA00 * m_fA12;
                float det012_22 = m_fA00 * m_fA11 - m_fA01 * m_fA01;
                float fInvDet = (1.0f) / (m_fA00 * det012 + m_fA01 * det012_01 + m_fA02 * det012_02);
                float fTmp0 = -m_fB0 * fInvDet;
                float fTmp1 = -m_fB1 * fInvDet;
                float fTmp2 = -m_fB2 * fInvDet;
                pfLParam = det012 * fTmp0 + det012_01 * fTmp1 + det012_02 * fTmp2;
                pfSParam = det012_01 * fTmp0 + det012_11 * fTmp1 + det012_12 * fTmp2;
                pfTParam = det012_02 * fTmp0 + det012_12 * fTmp1 + det012_22 * fTmp2;
                // The nine branches come from combining three ranges of pfLParam with the
                // triangle's regions. When L < 0, the p1 end matters, so p1 is tested against the
                // triangle. When L > 1, p2 is tested instead. When L is in [0,1], only the
                // triangle's edges need checking.
                if (pfLParam < (0.0f))
                {
                    if (pfSParam + pfTParam <= (1.0f))
                    {
                        if (pfSParam < (0.0f))
                        {
                            if (pfTParam < (0.0f))  // region 4m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam,
                                    ref pfTParam);
                                pfSParam = 0.0f;
                                float dist01 = GetDistanceSqr(p1, p2, _a, _b, ref pfS0,
                                    ref pfS1);
                                pfS2 = 0.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                                dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                                pfS0 = 0.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                            }
                            else  // region 3m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam,
                                    ref pfTParam);
                                pfSParam = 0.0f;
                                float dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                                pfS0 = 0.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 5m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                            pfS0 = 0.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else  // region 0m
                        {
                            // With L < 0 and (s,t) inside the triangle, the closest pair is p1 and
                            // its nearest point on the triangle. L is set to 0 to match.
                            pfSqrDist = GetDistanceSqr(p1, ref pfSParam, ref pfTParam);
                            pfLParam = 0.0f;
                        }
                    }
                    else
                    {
                        if (pfSParam < (0.0f))  // region 2m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 0.0f;
                            // The segment-segment routine is called with _b and _c, so the
                            // parameter it returns measures the position along _b→_c. A point on
                            // that edge has s + t = 1, so pfS1 is derived as 1 - pfS2. For
                            // example, a point 0.25 of the way from _b to _c has s = 0.75 and t =
                            // 0.25.
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                            dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                            pfS0 = 0.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 6m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                            dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                            pfS0 = 0.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else  // region 1m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _b, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 1.0f - pfTParam;
                            float dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                            pfS0 = 0.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                    }
                }
                else if (pfLParam <= (1.0f))
                {
                    if (pfSParam + pfTParam <= (1.0f))
                    {
                        if (pfSParam < (0.0f))
                        {
                            if (pfTParam < (0.0f))  // region 8m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam,
                                    ref pfTParam);
                                pfSParam = 0.0f;
                                float dist01 = GetDistanceSqr(p1, p2, _a, _b, ref pfS0,
                                    ref pfS1);
                                pfS2 = 0.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                            }
                            else  // region 7m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam,
                                    ref pfTParam);
                                pfSParam = 0.0f;
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 9m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                        }
                        else  // region 0m
                        {
                            // In this case the segment's crossing point lies inside both the
                            // segment and the triangle, so the distance is zero.
                            pfSqrDist = 0.0f;
                        }
                    }
                    else
                    {
                        if (pfSParam < (0.0f))  // region 2m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 1m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else  // region 3m
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _b, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 1.0f - pfTParam;
                        }
                    }
                }
                else // lParam > 1
                {
                    if (pfSParam + pfTParam <= (1.0f))
                    {
                        if (pfSParam < (0.0f))
                        {
                            if (pfTParam < (0.0f))  // region 8m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam,
                                    ref pfTParam);
                                pfSParam = 0.0f;
                                float dist01 = GetDistanceSqr(p1, p2, _a, _b, ref pfS0,
                                    ref pfS1);
                                pfS2 = 0.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                                dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                                pfS0 = 1.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                            }
                            else  // region 7m
                            {
                                pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam, ref pfTParam);
                                pfSParam = 0.0f;
                                float dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                                pfS0 = 1.0f;
                                if (dist01 < pfSqrDist)
                                {
                                    pfSqrDist = dist01;
                                    pfLParam = pfS0;
                                    pfSParam = pfS1;
                                    pfTParam = pfS2;
                                }
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 9
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                            float dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                            pfS0 = 1.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else  // region 1
                        {
                            pfSqrDist = GetDistanceSqr(p2, ref pfSParam, ref pfTParam);
                            pfLParam = 1.0f;
                        }
                    }
                    else
                    {
                        if (pfSParam < (0.0f))  // region 2
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                            dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                            pfS0 = 1.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else if (pfTParam < (0.0f))  // region 6
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                            pfTParam = 0.0f;
                            float dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                            pfS1 = 1.0f - pfS2;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                            dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                            pfS0 = 1.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                        else  // region 3
                        {
                            pfSqrDist = GetDistanceSqr(p1, p2, _b, _c, ref pfLParam, ref pfTParam);
                            pfSParam = 1.0f - pfTParam;
                            float dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                            pfS0 = 1.0f;
                            if (dist01 < pfSqrDist)
                            {
                                pfSqrDist = dist01;
                                pfLParam = pfS0;
                                pfSParam = pfS1;
                                pfTParam = pfS2;
                            }
                        }
                    }
                }
            }
            else
            {
                // This fallback for the nearly parallel case takes the minimum over all three
                // triangle edges and both segment endpoints. In this loop, pfS0 tracks L, pfS1
                // tracks s and pfS2 tracks t.
                pfSqrDist = GetDistanceSqr(p1, p2, _a, _b, ref pfLParam, ref pfSParam);
                pfTParam = 0.0f;
                float dist01 = GetDistanceSqr(p1, p2, _a, _c, ref pfS0, ref pfS2);
                pfS1 = 0.0f;

                if (dist01 < pfSqrDist)
                {
                    pfSqrDist = dist01;
                    pfLParam = pfS0;
                    pfSParam = pfS1;
                    pfTParam = pfS2;
                }
                dist01 = GetDistanceSqr(p1, p2, _b, _c, ref pfS0, ref pfS2);
                pfS1 = 1.0f - pfS2;
                if (dist01 < pfSqrDist)
                {
                    pfSqrDist = dist01;
                    pfLParam = pfS0;
                    pfSParam = pfS1;
                    pfTParam = pfS2;
                }
                dist01 = GetDistanceSqr(p1, ref pfS1, ref pfS2);
                pfS0 = 0.0f;

                if (dist01 < pfSqrDist)
                {
                    pfSqrDist = dist01;
                    pfLParam = pfS0;
                    pfSParam = pfS1;
                    pfTParam = pfS2;
                }
                dist01 = GetDistanceSqr(p2, ref pfS1, ref pfS2);
                pfS0 = 1.0f;
                if (dist01 < pfSqrDist)
                {
                    pfSqrDist = dist01;
                    pfLParam = pfS0;
                    pfSParam = pfS1;
                    pfTParam = pfS2;
                }
            }

            // The minimum is kept squared throughout the search, and the root is taken only once,
            // here at the end.
            return (float)(Math.Sqrt(pfSqrDist));
        }

        /// <summary>
        /// 三角形と三角形が交差しているかどうかを返す。
        /// </summary>
        public bool Intersect(STriangleF t)
        {
            SVec3f v0 = _a;
            SVec3f v1 = _b;
            SVec3f v2 = _c;
            SPlaneF thisPlane = new SPlaneF(v0, v1, v2);

            SVec3f u0 = t.A;
            SVec3f u1 = t.B;
            SVec3f u2 = t.C;
            SPlaneF tPlane = new SPlaneF(u0, u1, u2);

            // Equal normals and equal plane distances are compared exactly, with no tolerance.
            // Only triangles whose planes match bit for bit take the coplanar path. Nearly
            // coplanar pairs go straight to the side-of-plane test below.
            if (thisPlane.Normal == tPlane.Normal)
            {
                if (thisPlane.Distance != tPlane.Distance)
                    return false;

                // In the coplanar case, one vertex of each triangle is later pushed off the common
                // plane along the normal. This tilts both planes, so the general side-of-plane
                // test can run. First, the vertices are relabelled so the pushed vertex is picked
                // by its squared distance from the origin. The else-if chain stops at the first
                // vertex that beats the length of v0.
                int i = 1;
                float m, maxLength = (float)v0.LengthSquare;

                if ((m = (float)v1.LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 2;
                }
                else if ((m = (float)v2.LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 3;
                }
                else if ((m = (float)u0.LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 4;
                }
                else if ((m = (float)u1.LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 5;
                }
                else if ((m = (float)u2.LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 6;
                }

                // Cases 2 and 3 rotate this triangle's vertices cyclically. This keeps the
                // winding, so the rebuilt plane keeps the same facing. Cases 4 to 6 swap whole
                // triangles between the v and u names, again with a cyclic shift.
                switch (i)
                {
                    case 1:
                        break;
                    case 2:
                        {
                            SVec3f temp = v0;
                            v0 = v1;
                            v1 = v2;
                            v2 = temp;
                            break;
                        }
                    case 3:
                        {
                            SVec3f temp = v0;
                            v0 = v2;
                            v2 = v1;
                            v1 = temp; 
                            break;
                        }
                    case 4:
                        {
                            SVec3f temp = v0;
                            v0 = u0;
                            u0 = temp;

                            temp = v1;
                            v1 = u1;
                            u1 = temp;

                            temp = v2;
                            v2 = u2;
                            u2 = temp;

                            break;
                        }
                    case 5:
                        {
                            SVec3f temp = v0;
                            v0 = u1;
                            u1 = temp;

                            temp = v1;
                            v1 = u2;
                            u2 = temp;

                            temp = v2;
                            v2 = u0;
                            u0 = temp;

                            break;
                        }
                    case 6:
                        {
                            SVec3f temp = v0;
                            v0 = u2;
                            u2 = temp;

                            temp = v1;
                            v1 = u0;
                            u0 = temp;

                            temp = v2;
                            v2 = u1;
                            u1 = temp;

                            break;
                        }
                }

                // The second pick chooses which u vertex is pushed, based on its squared distance
                // from the new v0. The rotations below are cyclic for the same reason as above.
                i = 1;
                maxLength = (float)(u0 - v0).LengthSquare;
                if ((m = (float)(u1 - v0).LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 2;
                }
                else if ((m = (float)(u2 - v0).LengthSquare) > maxLength)
                {
                    maxLength = m;
                    i = 3;
                }

                switch (i)
                {
                    case 1:
                        break;
                    case 2:
                        {
                            SVec3f temp = u0;
                            u0 = u1;
                            u1 = u2;
                            u2 = temp;
                            break;
                        }
                    case 3:
                        {
                            SVec3f temp = u0;
                            u0 = u2;
                            u2 = u1;
                            u1 = temp;
                            break;
                        }
                }

                // Both pushed vertices move by the normal of the original thisPlane. They leave
                // the common plane on the same side, which gives two tilted planes that cross
                // along a line inside the shared plane.
                v0 += thisPlane.Normal;
                u0 += thisPlane.Normal;

                thisPlane = new SPlaneF(v0, v1, v2);
                tPlane = new SPlaneF(u0, u1, u2);
            }

            // After this point both paths run the same test. If all three vertices of one triangle
            // fall on the same side of the other triangle's plane, they cannot cross, and the
            // method returns false.
            bool v0PlaneConvex = tPlane.IsInHalfSpace(v0);
            bool v1PlaneConvex = tPlane.IsInHalfSpace(v1);
            bool v2PlaneConvex = tPlane.IsInHalfSpace(v2);

            if (v0PlaneConvex == v1PlaneConvex && v0PlaneConvex == v2PlaneConvex)
                return false;

            // The v vertices are rotated cyclically so that v0 is the vertex whose side differs
            // from the other two. For example, if the sides are (true, false, true), the shift
            // gives v0 = old v1, so v0 is the lone false vertex.
            if (v0PlaneConvex == v2PlaneConvex)
            {
                SVec3f temp = v0;
                v0 = v1;
                v1 = v2;
                v2 = temp;
            }
            else if (v0PlaneConvex == v1PlaneConvex)
            {
                SVec3f temp = v0;
                v0 = v2;
                v2 = v1;
                v1 = temp;
            }

            bool u0PlaneConvex = thisPlane.IsInHalfSpace(u0);
            bool u1PlaneConvex = thisPlane.IsInHalfSpace(u1);
            bool u2PlaneConvex = thisPlane.IsInHalfSpace(u2);

            if (u0PlaneConvex == u1PlaneConvex && u0PlaneConvex == u2PlaneConvex)
                return false;

            // The same rotation is applied to the u vertices, so u0 is the vertex alone on its
            // side of thisPlane.
            if (u0PlaneConvex == u2PlaneConvex)
            {
                SVec3f temp = u0;
                u0 = u1;
                u1 = u2;
                u2 = temp;
            }
            else if (u0PlaneConvex == u1PlaneConvex)
            {
                SVec3f temp = u0;
                u0 = u2;
                u2 = u1;
                u1 = temp;
            }

            // vの三角形と平面pの交線を求める。
            SVec3f intersectPos1, intersectPos0, intersectPos3, intersectPos2;

            intersectPos1 = new SVec3f();
            intersectPos0 = new SVec3f();
            intersectPos3 = new SVec3f();
            intersectPos2 = new SVec3f();

            // The crossing test works with edge intersections. After the rotations above, v0 is
            // the only vertex of this triangle on its side of tPlane, so edges v0-v1 and v0-v2
            // both cross tPlane. Their crossing points bound the stretch of this triangle that
            // lies on the line shared by the two planes. If the plane does not report a hit for
            // either edge, the method returns false.
            if (tPlane.Intersect(new SLineF(v0, v1), ref intersectPos0) == false)
                return false;
            if (tPlane.Intersect(new SLineF(v0, v2), ref intersectPos1) == false)
                return false;

            // The same applies to the other triangle. u0 is alone on its side of thisPlane, so
            // edges u0-u1 and u0-u2 give the two ends of its stretch on the shared line.
            if (thisPlane.Intersect(new SLineF(u0, u1), ref intersectPos2) == false)
                return false;
            if (thisPlane.Intersect(new SLineF(u0, u2), ref intersectPos3) == false)
                return false;

            // All four points lie on one line, so they can be compared by position along it. The
            // point farthest from the origin is taken as an outer reference A. The list is not
            // sorted further than that.
            int index = 1;
            double maxSquare = intersectPos0.LengthSquare;
            double square;
            if ((square = intersectPos1.LengthSquare) > maxSquare)
            {
                index = 2;
                maxSquare = square;
            }
            if ((square = intersectPos2.LengthSquare) > maxSquare)
            {
                index = 3;
                maxSquare = square;
            }
            if ((square = intersectPos3.LengthSquare) > maxSquare)
            {
                index = 4;
                maxSquare = square;
            }

            SVec3f A = new SVec3f();
            SVec3f A1 = new SVec3f();
            SVec3f B = new SVec3f();
            SVec3f B1 = new SVec3f();

            // A is the chosen point and A1 is the other end of the same triangle's stretch. B and
            // B1 are the ends of the other triangle's stretch. Cases 1 and 2 take A from this
            // triangle, and cases 3 and 4 take it from t.
            switch (index)
            {
                case 1:
                    A = intersectPos0;
                    A1 = intersectPos1;
                    B = intersectPos2;
                    B1 = intersectPos3;
                    break;
                case 2:
                    A = intersectPos1;
                    A1 = intersectPos0;
                    B = intersectPos2;
                    B1 = intersectPos3;
                    break;
                case 3:
                    A = intersectPos2;
                    A1 = intersectPos3;

                    B = intersectPos0;
                    B1 = intersectPos1;
                    break;
                case 4:
                    A = intersectPos3;
                    A1 = intersectPos2;
                    B = intersectPos0;
                    B1 = intersectPos1;
                    break;
            }

            // The stretches overlap when an end of the other stretch is nearer to A than A1 is.
            // For example, with A at 10, A1 at 6, B at 8 and B1 at 3 on the line, Alength is 16
            // and (B - A) squared is 4, so the method returns true. With B at 5 and B1 at 3, both
            // squared distances are at least 25, so it returns false.
            double Alength = (A1 - A).LengthSquare;
            if (Alength > (B - A).LengthSquare)
                return true;
            if (Alength > (B1 - A).LengthSquare)
                return true;

            return false;
        }

        /// <summary>
        /// An e of exactly zero falls back to the exact crossing test. Any other value accepts
        /// triangles whose edge-to-triangle distance is at most e.
        /// </summary>
        public bool Intersect(STriangleF t, float e)
        {
            if (e == 0f)
                return Intersect(t);
            if (GetDistance(t) <= e)
                return true;
            return false;
        }
    }
}
