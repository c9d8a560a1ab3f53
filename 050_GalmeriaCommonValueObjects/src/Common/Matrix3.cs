/*
 * A 3×3 matrix of doubles stored column by column in an explicit 72-byte layout, so the three
 * columns can be read back as Vector3 values by reinterpreting its memory. Factories build it from
 * rows or from columns through a private constructor that takes elements in row order and places
 * them in column order. It provides the determinant, the inverse through the adjugate, matrix
 * multiplication and indexing by row and column. Equality is exact and element-wise, with a
 * matching hash.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Galmeria.Common.ValueObjects.Common
{
    [StructLayout(LayoutKind.Explicit)]
    public readonly struct Matrix3 : IEquatable<Matrix3>
    {
        /// <summary>
        /// Each name gives the row, then the column (E10 is row 1, column 0). The offsets run down
        /// column 0, then column 1, then column 2, and GetColumn relies on that order.
        /// </summary>
        [FieldOffset(0)]
        public readonly double E00;

        [FieldOffset(sizeof(double) * 1)]
        public readonly double E10;

        [FieldOffset(sizeof(double) * 2)]
        public readonly double E20;

        [FieldOffset(sizeof(double) * 3)]
        public readonly double E01;

        [FieldOffset(sizeof(double) * 4)]
        public readonly double E11;

        [FieldOffset(sizeof(double) * 5)]
        public readonly double E21;

        [FieldOffset(sizeof(double) * 6)]
        public readonly double E02;

        [FieldOffset(sizeof(double) * 7)]
        public readonly double E12;

        [FieldOffset(sizeof(double) * 8)]
        public readonly double E22;

        /// <summary>
        /// Each argument becomes one column: column1.X, column2.X and column3.X form the first row.
        /// </summary>
        public static Matrix3 FromColumns(Vector3 column1, Vector3 column2, Vector3 column3)
        {
            return new Matrix3(
                column1.X, column2.X, column3.X,
                column1.Y, column2.Y, column3.Y,
                column1.Z, column2.Z, column3.Z);
        }

        public static Matrix3 FromRows(Vector3 row1, Vector3 row2, Vector3 row3)
        {
            return new Matrix3(
                row1.X, row1.Y, row1.Z,
                row2.X, row2.Y, row2.Z,
                row3.X, row3.Y, row3.Z);
        }

        /// <summary>
        /// Parameters arrive in row order (e00, e01, e02 is the first row) while the fields lie in
        /// column order, so callers must pass rows, as FromRows, Inverse and the product do.
        /// </summary>
        private Matrix3(
            double e00,
            double e01,
            double e02,
            double e10,
            double e11,
            double e12,
            double e20,
            double e21,
            double e22)
        {
            E00 = e00;
            E10 = e10;
            E20 = e20;
            E01 = e01;
            E11 = e11;
            E21 = e21;
            E02 = e02;
            E12 = e12;
            E22 = e22;
        }

        public double Determinant()
        {
            // Rule of Sarrus: three products along the diagonals minus three along the
            // anti-diagonals; example: a diagonal matrix 2, 3, 4 gives 24.
            return ((E00 * E11 * E22) + (E10 * E21 * E02) + (E20 * E01 * E12))
                   - ((E20 * E11 * E02) + (E10 * E01 * E22) + (E00 * E21 * E12));
        }

        public Matrix3 Inverse()
        {
            double determinant = Determinant();
            // A zero determinant means no inverse, so the guard throws before anything is divided
            // by it.
            Guard.ThrowIf.Variable.IsZero(determinant, nameof(determinant));

            double oneOverDeterminant = 1 / determinant;
            // Each cij is the cofactor of element (j, i) divided by the determinant, which builds
            // the transposed adjugate; example: for a diagonal of 2, 2, 2 the determinant is 8 and
            // c00 = (2 × 2) / 8 = 0.5.
            double c00 = oneOverDeterminant * ((E11 * E22) - (E12 * E21));
            double c10 = oneOverDeterminant * ((E12 * E20) - (E10 * E22));
            double c20 = oneOverDeterminant * ((E10 * E21) - (E11 * E20));

            double c01 = oneOverDeterminant * ((E02 * E21) - (E01 * E22));
            double c11 = oneOverDeterminant * ((E00 * E22) - (E02 * E20));
            double c21 = oneOverDeterminant * ((E01 * E20) - (E00 * E21));

            double c02 = oneOverDeterminant * ((E01 * E12) - (E02 * E11));
            double c12 = oneOverDeterminant * ((E02 * E10) - (E00 * E12));
            double c22 = oneOverDeterminant * ((E00 * E11) - (E01 * E10));

            return new Matrix3(c00, c01, c02, c10, c11, c12, c20, c21, c22);
        }

        public static Matrix3 operator *(Matrix3 left, Matrix3 right)
        {
            // Entry (r, c) is the dot product of row r of left with column c of right; example:
            // c10 is left row 1 times right column 0.
            double c00 = (left.E00 * right.E00) + (left.E01 * right.E10) + (left.E02 * right.E20);
            double c10 = (left.E10 * right.E00) + (left.E11 * right.E10) + (left.E12 * right.E20);
            double c20 = (left.E20 * right.E00) + (left.E21 * right.E10) + (left.E22 * right.E20);

            double c01 = (left.E00 * right.E01) + (left.E01 * right.E11) + (left.E02 * right.E21);
            double c11 = (left.E10 * right.E01) + (left.E11 * right.E11) + (left.E12 * right.E21);
            double c21 = (left.E20 * right.E01) + (left.E21 * right.E11) + (left.E22 * right.E21);

            double c02 = (left.E00 * right.E02) + (left.E01 * right.E12) + (left.E02 * right.E22);
            double c12 = (left.E10 * right.E02) + (left.E11 * right.E12) + (left.E12 * right.E22);
            double c22 = (left.E20 * right.E02) + (left.E21 * right.E12) + (left.E22 * right.E22);

            return new Matrix3(c00, c01, c02, c10, c11, c12, c20, c21, c22);
        }

        public double this[int row, int column]
        {
            get
            {
                // Switches on the column, then guards on the row; any row or column outside 0 to 2
                // throws ArgumentOutOfRangeException.
                return column switch
                       {
                           0 when row == 0 => E00,
                           0 when row == 1 => E10,
                           0 when row == 2 => E20,
                           1 when row == 0 => E01,
                           1 when row == 1 => E11,
                           1 when row == 2 => E21,
                           2 when row == 0 => E02,
                           2 when row == 1 => E12,
                           2 when row == 2 => E22,
                           _ => throw new ArgumentOutOfRangeException()
                       };
            }
        }

        public Vector3 GetFirstColumn()
        {
            return GetColumn(0);
        }

        public Vector3 GetSecondColumn()
        {
            return GetColumn(1);
        }

        public Vector3 GetThirdColumn()
        {
            return GetColumn(2);
        }

        private unsafe Vector3 GetColumn(int column)
        {
            Guard.ThrowIf.Argument.OutOfRange(column, 0, 2, nameof(column));

            // A local copy is a fixed variable, so its address can be taken for the span without a
            // fixed statement.
            Matrix3 matrix3 = this;
            // Reinterprets the 72 bytes as Vector3 values. Because the fields run column by
            // column, element 0 is the first column, provided Vector3 is three doubles X, Y, Z in
            // that order.
            var vectors = MemoryMarshal.Cast<Matrix3, Vector3>(new Span<Matrix3>(&matrix3, 1));
            // Checks that Vector3 is exactly one third of Matrix3 in size, so the cast yields
            // three columns.
            Guard.ThrowIf.Invariant.Failed(vectors.Length == 3, @"vectors.Length != 3");

            return vectors[column];
        }

        public bool Equals(Matrix3 other)
        {
            // Exact double comparison with no tolerance; double.Equals treats NaN as equal to NaN,
            // which keeps this consistent with GetHashCode.
            return E00.Equals(other.E00)
                   && E10.Equals(other.E10)
                   && E20.Equals(other.E20)
                   && E01.Equals(other.E01)
                   && E11.Equals(other.E11)
                   && E21.Equals(other.E21)
                   && E02.Equals(other.E02)
                   && E12.Equals(other.E12)
                   && E22.Equals(other.E22);
        }

        public override bool Equals(object obj)
        {
            return obj is Matrix3 other && Equals(other);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(E00);
            hashCode.Add(E10);
            hashCode.Add(E20);
            hashCode.Add(E01);
            hashCode.Add(E11);
            hashCode.Add(E21);
            hashCode.Add(E02);
            hashCode.Add(E12);
            hashCode.Add(E22);

            return hashCode.ToHashCode();
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();

            // The outer loop runs over columns, so after a leading empty line each output line
            // lists one column's three values, each followed by a space.
            foreach (int column in Enumerable.Range(0, 3))
            {
                foreach (int row in Enumerable.Range(0, 3))
                {
                    stringBuilder.Append($"{this[row, column]} ");
                }
                stringBuilder.AppendLine();
            }

            return stringBuilder.ToString();
        }
    }
}
