using System.Linq;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    public static partial class ConnectionPointsHelper
    {
        private static readonly double EpsilonForVector3 = ValueObjectsAccess.Meter.ValueInMeter(Galmeria.Common.InternationalSystemOfUnits.Meter.Epsilon);

        /// <summary>
        /// Проверяет, являются ли точки сопряжений двух ответвлений зеркальными относительно плоскости, содержащей
        /// оси труб данных сопряжений.
        ///
        /// <para>
        /// Данный метод проверяет не только результат сопряжения точек. Он так же проверяет параметры каждой точки
        /// сопряжения на совместимость и валидность.
        /// Если параметры каждой точки подходят для сопряжения со второй, то в
        /// таком случае метод просто проверит, правда ли указанные точки одной из труб находятся в одном положении
        /// сопряжения, как точки сопряжения второй трубы.
        /// </para>
        ///
        /// <para>
        /// Схема зеркала по oXY:
        /// </para>
        ///
        /// <para>
        ///        Z
        ///        |
        ///        |___oYэ (за плоскостью oYZ)
        ///       /
        ///      /     |Y (за плоскостью oXY)
        ///     /  ____|____________________
        ///    / /    /|
        /// Xo /oYп /
        ///   /    / |
        ///  |
        ///  | oYп
        /// </para>
        ///
        /// <para>
        /// oYп - ось Y трубы.
        /// </para>
        /// </summary>
        /// <param name="firstConnection">Точка сопряжения первой трубы.</param>
        /// <param name="firstConnectionTransformation">
        /// Трансформационная матрица, определяющая текущее "физическое" положение точки сопряжения первой трубы в
        /// пространстве. В матрице учитываются все промежуточные элементы:
        /// <code>
        /// < ResultMatrix = ParentMatrix * NodeMatrix * PointMatrix >.
        /// </code>
        /// </para>
        /// </param>
        /// <param name="secondConnection">Точка сопряжения второй трубы.</param>
        /// <param name="secondConnectionTransformation">
        /// Трансформационная матрица, определяющая текущее "физическое" положение точки сопряжения второй трубы в
        /// пространстве. В матрице учитываются все промежуточные элементы:
        /// <code>
        /// < ResultMatrix = ParentMatrix * NodeMatrix * PointMatrix >.
        /// </code>
        /// </para>
        /// </param>
        /// <returns> В случае, если результаты сопряжения зеркальны, возращает True.</returns>
        public static bool ArePointsMirrored<T1, T2>(T1 firstConnection,
                                                     TransformationMatrix firstConnectionTransformation,
                                                     T2 secondConnection,
                                                     TransformationMatrix secondConnectionTransformation)
            where T1 : IConnectionPoint
            where T2 : IConnectionPoint
        {
            Guard.ThrowIf.Argument
                    .IsNull(firstConnection)
                    .ThrowIf.Argument
                    .IsNull(firstConnectionTransformation)
                    .ThrowIf.Argument
                    .IsNull(secondConnection)
                    .ThrowIf.Argument
                    .IsNull(secondConnectionTransformation);

            // The cheap axis alignment and geometry equality checks run first, so the slot and
            // angle analysis only runs for compatible points.
            if (!ArePointsAligned(firstConnectionTransformation, secondConnectionTransformation) ||
                !firstConnection.GeometryEquals(secondConnection))
            {
                return false;
            }

            return HaveAlignedGeometry(firstConnection, firstConnectionTransformation, secondConnection, secondConnectionTransformation);
        }

        /// <summary>
        /// Проверяет, являются ли точки сопряжений двух трубопроводов зеркальными относительно плоскости, содержащей
        /// оси труб данных сопряжений.
        ///
        /// <para>
        /// Данный метод проверяет не только результат сопряжения точек. Он так же проверяет параметры каждой точки
        /// сопряжения на совместимость и валидность.
        /// Если параметры каждой точки подходят для сопряжения со второй, то в
        /// таком случае метод просто проверит, правда ли указанные точки одной из труб находятся в одном положении
        /// сопряжения, как точки сопряжения второй трубы.
        /// </para>
        ///
        /// <para>
        /// Схема зеркала по oXY:
        /// </para>
        ///
        /// <para>
        ///        Z
        ///        |
        ///        |___oYэ (за плоскостью oYZ)
        ///       /
        ///      /     |Y (за плоскостью oXY)
        ///     /  ____|____________________
        ///    / /    /|
        /// Xo /oYп /
        ///   /    / |
        ///  |
        ///  | oYп
        /// </para>
        ///
        /// <para>
        /// oYп - ось Y трубы.
        /// </para>
        /// </summary>
        /// <param name="firstConnection">Точка сопряжения первой трубы.</param>
        /// <param name="secondConnection">Точка сопряжения второй трубы.</param>
        /// <returns> В случае, если результаты сопряжения зеркальны, возращает True.</returns>
        public static bool ArePointsMirrored(in ConnectionPointParameters firstConnection,
                                             in ConnectionPointParameters secondConnection)
        {
            Guard.ThrowIf.Argument
                .IsStructNotInitialized(firstConnection.IsInitialized, nameof(firstConnection))
                .ThrowIf.Argument
                .IsStructNotInitialized(secondConnection.IsInitialized, nameof(secondConnection));

            // Each parameter struct carries its own placement matrix, so this overload only
            // unpacks it after the initialization guard.
            return ArePointsMirrored(firstConnection, firstConnection.Matrix, secondConnection, secondConnection.Matrix);
        }

        /// <summary>
        /// Проверка, что точки сопряжения труб действительно сопряжены.
        ///
        /// <para>
        /// Данный метод проверяет не только результат сопряжения точек. Он так же проверяет параметры каждой точки
        /// сопряжения на совместимость и валидность.
        /// Если параметры каждой точки подходят для сопряжения со второй, то в
        /// таком случае метод просто проверит, правда ли указанные точки одной из труб находятся в одном положении
        /// сопряжения, как точки сопряжения второй трубы.
        /// </para>
        /// </summary>
        /// <param name="firstConnection">Точка сопряжения первой трубы.</param>
        /// <param name="secondConnection">Точка сопряжения второй трубы.</param>
        /// <param name="canRotateConnection">
        /// Если истина, проверка положения сопряжения труб игнорируется, нужно для того, чтобы
        /// правильно посчитать, может ли тип точки сопряжения вращаться вокруг своей оси, если сопряженной трубы.
        /// </param>
        /// <returns> В случае, если результаты сопряжения корректен, возращает True.</returns>
        public static bool ArePointsConnected(in ConnectionPointParameters firstConnection,
                                              in ConnectionPointParameters secondConnection,
                                              bool canRotateConnection = false)
        {
            Guard.ThrowIf.Argument
                .IsStructNotInitialized(firstConnection.IsInitialized, nameof(firstConnection))
                .ThrowIf.Argument
                .IsStructNotInitialized(secondConnection.IsInitialized, nameof(secondConnection));

            return ArePointsConnected(firstConnection, firstConnection.Matrix, secondConnection, secondConnection.Matrix, canRotateConnection);
        }

        /// <summary>
        /// Проверка, что точки сопряжения труб действительно сопряжены.
        ///
        /// <para>
        /// Данный метод проверяет не только результат сопряжения точек. Он так же проверяет параметры каждой точки
        /// сопряжения на совместимость и валидность.
        /// Если параметры каждой точки подходят для сопряжения со второй, то в
        /// таком случае метод просто проверит, правда ли указанные точки одной из труб находятся в одном положении
        /// сопряжения, как точки сопряжения второй трубы.
        /// </para>
        /// </summary>
        /// <param name="firstConnection">Точка сопряжения первой трубы.</param>
        /// <param name="firstConnectionTransformation">
        /// Трансформационная матрица, определяющая текущее "физическое" положение точки сопряжения первой трубы в
        /// пространстве. В матрице учитываются все промежуточные элементы:
        /// <code>
        /// < ResultMatrix = ParentMatrix * NodeMatrix * PointMatrix >.
        /// </code>
        /// </para>
        /// </param>
        /// <param name="secondConnection">Точка сопряжения второй трубы.</param>
        /// <param name="secondConnectionTransformation">
        /// Трансформационная матрица, определяющая текущее "физическое" положение точки сопряжения второй трубы в
        /// пространстве. В матрице учитываются все промежуточные элементы:
        /// <code>
        /// < ResultMatrix = ParentMatrix * NodeMatrix * PointMatrix >.
        /// </code>
        /// </para>
        /// </param>
        /// <param name="canRotateConnection">
        /// Если истина, проверка положения сопряжения труб игнорируется, нужно для того, чтобы
        /// правильно посчитать, может ли тип точки сопряжения вращаться вокруг своей оси, если сопряженной трубы.
        /// </param>
        /// <returns> В случае, если результаты сопряжения корректен, возращает True.</returns>
        public static bool ArePointsConnected<T1, T2>(T1 firstConnection,
                                                      TransformationMatrix firstConnectionTransformation,
                                                      T2 secondConnection,
                                                      TransformationMatrix secondConnectionTransformation,
                                                      bool canRotateConnection = false)
            where T1 : IConnectionPoint
            where T2 : IConnectionPoint
        {
            Guard.ThrowIf.Argument
                .IsNull(firstConnection)
                .ThrowIf.Argument
                .IsNull(firstConnectionTransformation)
                .ThrowIf.Argument
                .IsNull(secondConnection)
                .ThrowIf.Argument
                .IsNull(secondConnectionTransformation);

            var firstConnectionTranslation = firstConnectionTransformation.Translation;
            var secondConnectionTranslation = secondConnectionTransformation.Translation;
            // Connected points must share the same origin within Meter.Epsilon; any offset rejects
            // the pair before the axes are examined.
            if (!firstConnectionTranslation.Equals(secondConnectionTranslation, Meter.Epsilon))
            {
                return false;
            }

            // Mating faces point at each other, so the first Z axis is compared with the negated
            // second Z axis; two Z axes pointing the same way fail here.
            var firstZAxis = firstConnectionTransformation.ZAxis();
            var secondZAxis = (-secondConnectionTransformation.ZAxis());
            if (!firstZAxis.IsCodirectional(secondZAxis, EpsilonForVector3))
            {
                return false;
            }

            if (!firstConnection.GeometryEquals(secondConnection))
            {
                return false;
            }

            // A rotatable connection accepts any turn about the shared Z axis, so the Y-axis slot
            // check is skipped once position, direction and geometry match.
            if (canRotateConnection)
            {
                return true;
            }

            return HaveAlignedGeometry(firstConnection, firstConnectionTransformation, secondConnection, secondConnectionTransformation);
        }

        public static bool HaveAlignedGeometry(ConnectionPointParameters firstConnection, ConnectionPointParameters secondConnection)
        {
            Guard.ThrowIf.Argument
                .IsStructNotInitialized(firstConnection.IsInitialized, nameof(firstConnection))
                .ThrowIf.Argument
                .IsStructNotInitialized(secondConnection.IsInitialized, nameof(secondConnection));

            return HaveAlignedGeometry(firstConnection, firstConnection.Matrix, secondConnection, secondConnection.Matrix);
        }

        /// <summary>
        /// Decides whether the turn of the second point about the shared axis is allowed by the
        /// first point's profile and alignment slots.
        /// </summary>
        private static bool HaveAlignedGeometry<T1, T2>(T1 firstConnection,
                                                        TransformationMatrix firstConnectionTransformation,
                                                        T2 secondConnection,
                                                        TransformationMatrix secondConnectionTransformation)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
        {
            // Slot counts drive the branches below: 2 accepts parallel Y axes in either direction,
            // 0 also allows a quarter turn with swapped sides, and any other count needs
            // codirectional Y axes.
            var firstMaxSlotsCountWithRotation = firstConnection.GetActualAlignmentSlotsCount();
            var firstYAxis = firstConnectionTransformation.YAxis();
            var secondYAxis = secondConnectionTransformation.YAxis();

            if (firstConnection.IsCircleProfile())
            {
                var angle = firstYAxis.AngleTo(secondYAxis, EpsilonForVector3);
                /* In this case, any position (angle) is acceptable, so we
                check if the angle fits into the range of angles */
                var availableAngles = firstConnection.GetAvailableAngles(secondConnection);
                // A null list of available angles means every angle is accepted; otherwise the
                // measured angle must match one entry within Angle.Epsilon.
                return availableAngles is null || availableAngles.Any(item => item.Equals(angle, Angle.Epsilon));
            }

            if (firstMaxSlotsCountWithRotation == 2)
            {
                return firstYAxis.IsParallel(secondYAxis, EpsilonForVector3);
            }

            if (firstMaxSlotsCountWithRotation == 0)
            {
                if (firstYAxis.IsParallel(secondYAxis, EpsilonForVector3))
                {
                    // With parallel Y axes and no rotation slots, the profile sides must match as
                    // they are.
                    return firstConnection.SideEquals(secondConnection);
                }
                else
                {
                    // A Y axis parallel to the other X axis is a quarter turn, so width and height
                    // trade places and the sides are compared swapped.
                    var secondXAxis = secondConnectionTransformation.XAxis();
                    return firstYAxis.IsParallel(secondXAxis, EpsilonForVector3) && firstConnection.SwappedSideEquals(secondConnection);
                }
            }

            return firstYAxis.IsCodirectional(secondYAxis, EpsilonForVector3);
        }
    }
}
