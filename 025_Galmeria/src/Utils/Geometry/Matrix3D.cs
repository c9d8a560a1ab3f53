/*
 * Stores a 3x3 matrix of doubles whose columns are three Point3d vectors. It provides the
 * determinant, products with another matrix or with a vector, and entry-by-entry equality within a
 * tolerance of 1e-05. The columns can be read back as X, Y and Z. Rows are read only inside the
 * multiplication operators, which build each entry from a row and a column through Point3d's own *
 * operator.
 */
using System;
using System.Collections.Generic;
using Galmeria.Extensions;

namespace Galmeria.Utils.Geometry
{
    using Point3d = Galmeria.Utils.Point3d.Point3d;

    public sealed class Matrix3D : IEquatable<Matrix3D>
    {
        public override bool Equals(Object obj)
        {
            var other = obj as Matrix3D;

            return other == null ? false : (this.Equals(other));
        }
        
        public override int GetHashCode()
        {
            return _matrix.GetHashCode();
        }
        #region constructors

        /// <summary>
        /// Indexed as [row, column]; the parameterless constructor leaves every entry at 0.
        /// </summary>
        private readonly Double[,] _matrix = new Double[3, 3];

        public Matrix3D()
        {
        }

        public Matrix3D(Point3d x, Point3d y, Point3d z)
        {
            var vectors = new List<Point3d>
            {
                x,
                y,
                z
            };

            // Each argument fills one column: x goes to column 0, so its X, Y and Z land in rows
            // 0, 1 and 2.
            for (int index = 0; index < vectors.Count; index++)
            {
                this._matrix[0, index] = vectors[index].X;
                this._matrix[1, index] = vectors[index].Y;
                this._matrix[2, index] = vectors[index].Z;
            }
        }
        #endregion

        #region Get Vector and row

        private Point3d GetVector(Int32 i)
            => new Point3d(
                this._matrix[0, i],
                this._matrix[1, i],
                this._matrix[2, i]);

        private Point3d GetRow(Int32 i)
            => new Point3d(
                this._matrix[i, 0],
                this._matrix[i, 1],
                this._matrix[i, 2]);
        #endregion
        #region indexer

        /// <summary>
        /// Read-only and private; it only keeps the determinant formula short.
        /// </summary>
        private Double this[Int32 i, Int32 j] => this._matrix[i, j];
        #endregion
        #region Determinant

        /// <summary>
        /// Expansion along the first row; for the identity only the first term is nonzero, giving
        /// 1*1*1 = 1.
        /// </summary>
        public Double Determinant => 
         this[0, 0] * this[1, 1] * this[2, 2] 
       - this[0, 0] * this[1, 2] * this[2, 1]
       + this[0, 1] * this[1, 2] * this[2, 0]
       - this[0, 1] * this[1, 0] * this[2, 2]
       + this[0, 2] * this[1, 0] * this[2, 1]
       - this[0, 2] * this[1, 1] * this[2, 0];
        
        #endregion

        public Point3d X => this.GetVector(0);
        public Point3d Y => this.GetVector(1);
        public Point3d Z => this.GetVector(2);

        #region operators
        public static Matrix3D operator *(Matrix3D matrix1, Matrix3D matrix2)
        {
            var result = new Matrix3D();

            // Entry [i, j] of the product combines row i of the left matrix with column j of the
            // right, so operand order matters.
            for (var i = 0; i < 3; i++)
            {
                for (var j = 0; j < 3; j++)
                {
                    result._matrix[i, j] = matrix1.GetRow(i) * matrix2.GetVector(j);
                }
            }

            return result;
        }

        /// <summary>
        /// Each coordinate of the result combines one matrix row with the vector, so the matrix
        /// acts on column vectors.
        /// </summary>
        public static Point3d operator *(Matrix3D matrix, Point3d vector)
            => new Point3d(
                matrix.GetRow(0) * vector,
                matrix.GetRow(1) * vector,
                matrix.GetRow(2) * vector);

        /// <summary>
        /// With a null left side the null-conditional yields null, and the fallback returns true
        /// only when both sides are null.
        /// </summary>
        public static Boolean operator ==(Matrix3D matrix1, Matrix3D matrix2)
          => matrix1?.Equals(matrix2) ?? object.ReferenceEquals(matrix1, matrix2);

        public static Boolean operator !=(Matrix3D matrix1, Matrix3D matrix2)
           => !(matrix1 == matrix2);
        #endregion
        public Boolean Equals(Matrix3D other)
        {
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;

            var result = true;
            // There is no early exit: every entry is checked, and result turns false once any pair
            // differs beyond 1e-05.
            for (var index = 0; index < this._matrix.GetLength(0); index++)
            {
                for (var j = 0; j < this._matrix.GetLength(1); j++)
                {
                    result =
                        result && this._matrix[index, j].EqualsWithEpsilon(other._matrix[index, j], 1e-05);
                }
            }
            return result;
        }

        /// <summary>
        /// Compares each column with the matching axis constant using Point3d.Equals.
        /// </summary>
        public Boolean IsIdentity => this.X.Equals(Point3d.AxeX) && this.Y.Equals(Point3d.AxeY) && this.Z.Equals(Point3d.AxeZ);
    }
}
