using System;

namespace Valnelio.Vector
{
    /// <summary>
    /// 4x4 double matrix in the row-vector layout: a vector multiplies from the left, [x y z 1]·M.
    /// A class, so that SRotationd.GetValue(Matrix4x4d) fills the matrix it is handed.
    /// </summary>
    public class Matrix4x4d
    {
        private double[,] m = new double[4, 4];

        /// <summary>
        /// constructor: the identity matrix
        /// </summary>
        public Matrix4x4d()
        {
            for (int i = 0; i < 4; i++)
            {
                m[i, i] = 1;
            }
        }

        /// <summary>
        /// indexer
        /// </summary>
        public double this[int row, int col]
        {
            get { return m[row, col]; }
            set { m[row, col] = value; }
        }

        /// <summary>
        /// Fills the matrix with the rotation, as SRotationd.GetValue(Matrix4x4d) writes it.
        /// </summary>
        public void SetRotate(SRotationd rotation)
        {
            rotation.GetValue(this);
        }

        /// <summary>
        /// dst = [x y z 1]·M, divided by the w that comes out.
        /// </summary>
        public void MultVecMatrix(SVec3d src, out SVec3d dst)
        {
            double[] r = new double[4];
            for (int col = 0; col < 4; col++)
            {
                r[col] = src[0] * m[0, col] + src[1] * m[1, col] + src[2] * m[2, col] + m[3, col];
            }
            dst = new SVec3d(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }
    }
}
