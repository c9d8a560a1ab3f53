using Galmeria.Common.InternationalSystemOfUnits;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Коллекция расширений для класса <see cref="TransformationMatrixStruct" />.
    /// </summary>
    public static class TransformationMatrixStructExtensions
    {
        /// <summary>
        ///     Получить без-трансляционный <see cref="TransformationMatrixStruct" />.
        /// </summary>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <returns>Новая матрица трансформации с обнуленной трансляцией.</returns>
        [JetBrains.Annotations.Pure]
        public static TransformationMatrixStruct WithoutTranslation(this in TransformationMatrixStruct matrix)
        {
            // Keeps the basis and sets the origin to zero, so only direction mapping remains.
            return matrix.WithTranslation(Position3D.Zero);
        }

        /// <summary>
        ///     Получить без-поворотный <see cref="TransformationMatrixStruct" />.
        /// </summary>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <returns>Новая матрица трансформации с базисом сброшенного поворота.</returns>
        [JetBrains.Annotations.Pure]
        public static TransformationMatrixStruct WithoutRotation(this in TransformationMatrixStruct matrix)
        {
            Position3D translation = matrix.Translation;

            // Keeps the translation and resets the axes to the identity basis, dropping rotation
            // and any scale.
            return TransformationMatrixStruct.Identity.WithTranslation(translation);
        }

        /// <summary>
        ///     Переместить центр <see cref="TransformationMatrixStruct" />.
        /// </summary>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <param name="translation">Новая позиция центра.</param>
        /// <returns>Новая матрица трансформации с установленной трансляцией.</returns>
        [JetBrains.Annotations.Pure]
        public static TransformationMatrixStruct WithTranslation(this in TransformationMatrixStruct matrix,
                                                                 in Position3D translation)
        {
            // The basis is copied unchanged; only the translation is replaced.
            Vector3 x = matrix.XAxis();
            Vector3 y = matrix.YAxis();
            Vector3 z = matrix.ZAxis();

            return new TransformationMatrixStruct(translation, x, y, z);
        }
    }
}
