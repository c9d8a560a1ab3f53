using System.Collections.Generic;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes
{
    /// <summary>
    /// Provides calculations for joint element.
    /// </summary>
    public static class JointElementExtensions
    {
        /// <summary>
        /// Проверяет соответствие размеров элемента размерам описания трассы путём проверки связки оси трассы с осью элемента стыковки.
        /// </summary>
        /// <param name="jointElement"> Элемент стыковки, который соответствует заданному описанию трассы. </param>
        /// <param name="connectionForJointElement">Описание состояния оси трассы.</param>
        /// <param name="traceProductDescription"> Описание трассы. </param>
        /// <returns>Истина, если параметры элемента стыковки, стенки угла и ориентации оси соответствуют описанию трассы и наоборот,
        /// иначе ложь.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="traceProductDescription" /> равно <b>null</b>. </exception>
        public static bool VerifyTraceDescriptionByStructureAxis(this JointElement jointElement, ConnectionForJointElement connectionForJointElement, TraceProductDescription traceProductDescription)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));
            Guard.ThrowIf.Argument.IsNull(traceProductDescription, nameof(traceProductDescription));

            // The public overload always relocates the trace geometry onto the connection axis
            // before comparing; callers that already hold relocated geometry use the internal
            // overload with false.
            return VerifyTraceDescriptionByStructureAxis(jointElement, connectionForJointElement, traceProductDescription.Geometry, true);
        }

        internal static bool VerifyTraceDescriptionByStructureAxis(
            this JointElement jointElement,
            ConnectionForJointElement connectionForJointElement,
            TraceGeometry traceGeometry,
            bool toRelocateGeometry)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));
            Guard.ThrowIf.Argument.IsNull(traceGeometry, nameof(traceGeometry));

            // The element's "to" side is the target: the relocated trace must begin along this
            // direction.
            var targetTraceSideDirection = jointElement.To.Direction;
            var relocatedEnd = RelocateTraceGeometryByStructureAxis(
                traceGeometry, connectionForJointElement, targetTraceSideDirection, toRelocateGeometry);

            var relocatedEndDirection = relocatedEnd.BeginConnectionPoint.Direction;
            // Parallel within 1e-05 accepts both same and opposite directions; position is checked
            // separately below.
            if (!targetTraceSideDirection.IsParallel(in relocatedEndDirection, 1e-05))
            {
                return false;
            }

            // Если нет геометрии по оси трубы, значит геометрия по координатной системе узла (отвод или врезка),
            // и нужно проверить соосность координатных систем.
            if (!traceGeometry.HasMiddleCenterAxis()
                && !ConnectionPointsHelper.HaveAlignedGeometry(jointElement.To, relocatedEnd.BeginConnectionPoint))
            {
                // Without a middle centre axis, direction alone is not enough, so the full
                // connection point geometry must also line up.
                return false;
            }

            var relocatedEndPosition = relocatedEnd.BeginConnectionPoint.Position;
            var targetTraceSidePosition = jointElement.To.Position;
            // The "from" direction is negated so the line runs from the "to" position back into
            // the element, matching the way the trace continues.
            var targetTraceFromDirection = -jointElement.From.Direction;

            // The element fits only if this line and the trace's start line meet or coincide;
            // parallel but offset lines fail.
            return PlaneGeometryHelper.AreLinesIntersectOrCoincide(targetTraceSidePosition, targetTraceFromDirection, relocatedEndPosition, relocatedEndDirection);
        }

        /// <summary>
        /// Проверяет, что размеры трассы позволяют разместить элемент стыковки.
        /// </summary>
        /// <param name="jointElement">Элемент стыковки.</param>
        /// <param name="sizeOfJointElementSide">Размер стороны элемента стыковки.</param>
        /// <param name="connectionForJointElement">Описание состояния оси трассы.</param>
        /// <param name="canIncutSymmetricalJointElement">Допускается ли врезка симметричного элемента стыковки.</param>
        /// <returns>Истина, если элемент стыковки помещается на трассе, иначе ложь.</returns>
        public static bool VerifyTraceSizes(
            this JointElement jointElement,
            Distance sizeOfJointElementSide,
            ConnectionForJointElement connectionForJointElement,
            bool canIncutSymmetricalJointElement)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));

            var trunkLength = jointElement.TrunkLength;
            // Outside an incut point the element may not occupy run length, so only a zero trunk
            // length fits.
            if (!connectionForJointElement.IsIncutPoint())
            {
                return trunkLength.Equals(Distance.Zero, Distance.Epsilon);
            }

            // For an allowed symmetrical incut the trunk length is taken as the straight distance
            // between the two side positions rather than the stored value.
            if (canIncutSymmetricalJointElement && jointElement.IsSymmetrical())
            {
                var fromPosition = jointElement.From.Position;
                var toPosition = jointElement.To.Position;
                trunkLength = fromPosition.DistanceTo(in toPosition);
            }

            // A zero trunk length cannot be incut into a run, so it is rejected here even though
            // it passed the non-incut case above.
            if (trunkLength.Equals(Distance.Zero, Distance.Epsilon))
            {
                return false;
            }

            var maxTraceOffset = connectionForJointElement.GetMaxPossibleTraceOffsetForInsertingElement();
            // The side must be strictly smaller than the largest offset; equal sizes within
            // epsilon are rejected.
            if (sizeOfJointElementSide.GreaterThanOrEqual(maxTraceOffset, Distance.Epsilon))
            {
                return false;
            }

            // Example: trunk 0.5, side 0.1, movable length 1.0, max offset 0.2 gives required 0.4
            // < available 0.8, so it fits.
            var requiredLength = trunkLength - sizeOfJointElementSide;
            var availableLength = connectionForJointElement.MovableTraceLength - maxTraceOffset;
            // The comparison is strict, so a required length equal to the available length within
            // Meter.Epsilon does not fit.
            return requiredLength.LessThan(availableLength, Meter.Epsilon);
        }

        /// <summary>
        /// Получает первый вариант размещения элемента стыковки стороной «от» в точке подключения.
        /// </summary>
        /// <param name="jointElement">Элемент стыковки.</param>
        /// <param name="connectionForJointElement">Описание состояния оси трассы.</param>
        /// <param name="result">Перемещённый элемент стыковки.</param>
        /// <returns>Истина, если вариант найден, иначе ложь.</returns>
        public static bool TryGetFirstRelocatedVariationForFromSide(
            this JointElement jointElement,
            ConnectionForJointElement connectionForJointElement,
            out JointElement result)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));

            result = default;
            // The default strategy is used and only the first variation is taken; enumeration
            // stops at it, so later variations are never computed.
            foreach (var relocatedJointElement in GetRelocatedVariationsForFromSide(jointElement, connectionForJointElement, default(NotFixedOrientationStrategy)))
            {
                result = relocatedJointElement;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Получает варианты размещения элемента стыковки стороной «от» в точке подключения.
        /// </summary>
        /// <param name="jointElement">Элемент стыковки.</param>
        /// <param name="connectionForJointElement">Описание состояния оси трассы.</param>
        /// <param name="notFixedOrientationStrategy">Стратегия для незафиксированной ориентации.</param>
        /// <returns>Перемещённые элементы стыковки.</returns>
        public static IEnumerable<JointElement> GetRelocatedVariationsForFromSide(
            this JointElement jointElement,
            ConnectionForJointElement connectionForJointElement,
            NotFixedOrientationStrategy notFixedOrientationStrategy)
        {
            Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));

            return GetRelocatedVariationsForFromSide(jointElement, connectionForJointElement.ConnectionPoint, notFixedOrientationStrategy);
        }

        /// <summary>
        /// Получает варианты размещения элемента стыковки стороной «от» в точке подключения.
        /// </summary>
        /// <param name="jointElement">Элемент стыковки.</param>
        /// <param name="connectionForJointElement">Точка подключения.</param>
        /// <param name="notFixedOrientationStrategy">Стратегия для незафиксированной ориентации.</param>
        /// <returns>Перемещённые элементы стыковки.</returns>
        public static IEnumerable<JointElement> GetRelocatedVariationsForFromSide(
            this JointElement jointElement,
            ConnectionPointParameters connectionForJointElement,
            NotFixedOrientationStrategy notFixedOrientationStrategy)
        {
            // The struct overload checks initialization instead of null because the parameters are
            // a value type.
            Guard.ThrowIf.Argument.IsStructNotInitialized(connectionForJointElement.IsInitialized, nameof(connectionForJointElement));

            // Symmetrical elements get a single placement, so listing every angle would only
            // repeat the same result.
            var relocations = GetRelocationsForSide(jointElement.From, connectionForJointElement, notFixedOrientationStrategy, jointElement.IsSymmetrical());
            foreach (var relocation in relocations)
            {
                yield return jointElement.RelocateFromSide(relocation);
            }
        }

        /// <summary>
        /// Получает варианты размещения элемента стыковки стороной «к» в точке подключения.
        /// </summary>
        /// <param name="jointElement">Элемент стыковки.</param>
        /// <param name="connectionForJointElement">Точка подключения.</param>
        /// <param name="notFixedOrientationStrategy">Стратегия для незафиксированной ориентации.</param>
        /// <returns>Перемещённые элементы стыковки.</returns>
        public static IEnumerable<JointElement> GetRelocatedVariationsForToSide(
            this JointElement jointElement,
            ConnectionPointParameters connectionForJointElement,
            NotFixedOrientationStrategy notFixedOrientationStrategy)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(connectionForJointElement.IsInitialized, nameof(connectionForJointElement));

            var relocations = GetRelocationsForSide(jointElement.To, connectionForJointElement, notFixedOrientationStrategy, jointElement.IsSymmetrical());
            foreach (var relocation in relocations)
            {
                yield return jointElement.RelocateToSide(relocation);
            }
        }

        private static IEnumerable<TransformationMatrix> GetRelocationsForSide(
            ConnectionPointParameters jointElementSide,
            ConnectionPointParameters connectionForJointElement,
            NotFixedOrientationStrategy notFixedOrientationStrategy,
            bool isJointElementSymmetrical)
        {
            // A side whose geometry differs from the connection point gives no placements at all,
            // so callers see an empty sequence.
            if (!jointElementSide.GeometryEquals(connectionForJointElement))
            {
                yield break;
            }

            var rotationAngles = GetRotationAngles(jointElementSide, connectionForJointElement, notFixedOrientationStrategy, isJointElementSymmetrical);
            // The connection's Z is flipped around Y so the element side faces into the connection
            // instead of along it.
            var revertedConnection = connectionForJointElement.RevertZDirectionAroundY();
            foreach (var angle in rotationAngles)
            {
                var matrix = revertedConnection.Matrix;
                var direction = revertedConnection.Direction;
                // Each allowed angle rotates the flipped frame about its own direction, giving one
                // placement per angle.
                yield return matrix.RotateCoordinateSystem(in direction, angle);
            }
        }

        private static TraceGeometry RelocateTraceGeometryByStructureAxis(
            TraceGeometry traceGeometry,
            ConnectionForJointElement connectionForJointElement,
            Vector3 targetTraceProductAxisDirection,
            bool toRelocate)
        {
            if (!toRelocate)
            {
                return traceGeometry;
            }

            // Relocation needs the axis position; a connection without one throws here instead of
            // yielding a wrong result.
            Guard.ThrowIf.Variable.IsNull(connectionForJointElement.AxisPosition, nameof(connectionForJointElement.AxisPosition));
            var axisPosition = connectionForJointElement.AxisPosition.Value;
            return TraceInstanceDescriptionExtensions.RelocateByAxisPosition(traceGeometry, in axisPosition, in targetTraceProductAxisDirection);
        }

        private static IEnumerable<Angle> GetRotationAngles(
            ConnectionPointParameters jointElementConnection,
            ConnectionPointParameters connectionForJointElement,
            NotFixedOrientationStrategy notFixedOrientationStrategy,
            bool isJointElementSymmetrical)
        {
            if (isJointElementSymmetrical)
            {
                yield return Angle.Zero;
            }
            else
            {
                var availableAngles = jointElementConnection.GetAvailableAngles(connectionForJointElement, notFixedOrientationStrategy);
                // A null list of angles is treated as a single zero rotation, so at least one
                // placement is always produced.
                if (availableAngles == null)
                {
                    yield return Angle.Zero;
                }
                else
                {
                    foreach (var angle in availableAngles)
                    {
                        yield return angle;
                    }
                }
            }
        }
    }
}
