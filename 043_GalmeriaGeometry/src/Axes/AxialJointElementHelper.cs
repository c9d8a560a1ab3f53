/*
 * Builds axial placements of a joint element at one end of a trace, and rotates an existing
 * placement. Both public entry points reduce a product or instance description to its trace
 * geometry, plus a flag saying whether that geometry must be relocated, and pass it to one private
 * core. The core rejects joint elements that don't fit the connection, relocates the element into
 * its from-side variants, and chooses how the From axis position is found by axis kind. Every path
 * ends in TryCreateAxialJointElement, which derives the second axis position before building the
 * result.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes;

public static class AxialJointElementHelper
{
   public static bool TryCreateJointElementAxialVariationsForTrace(JointElement jointElement, TraceProductDescription traceProductDescription,
      ConnectionForJointElement connectionForJointElement, TraceAxisKind traceAxisKind,
      [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
   {
      Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
      Guard.ThrowIf.Argument.IsNull(traceProductDescription);

      // Product geometry is passed with relocation requested (true), while the instance overload
      // below passes false.
      return TryCreateJointElementAxialVariationsForTrace(jointElement, traceProductDescription.Geometry, true, connectionForJointElement, traceAxisKind, out result);
   }

   public static bool TryCreateJointElementAxialVariationsForTrace(JointElement jointElement,
      TraceInstanceDescription traceInstanceDescription, ConnectionForJointElement connectionForJointElement, TraceAxisKind traceAxisKind,
      [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
   {
      Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
      Guard.ThrowIf.Argument.IsNull(traceInstanceDescription);

      return TryCreateJointElementAxialVariationsForTrace(jointElement, traceInstanceDescription.Geometry, false, connectionForJointElement, traceAxisKind, out result);
   }

   private static bool TryCreateJointElementAxialVariationsForTrace(JointElement jointElement, TraceGeometry traceGeometry,
      bool toRelocateTraceGeometry, ConnectionForJointElement connectionForJointElement, TraceAxisKind traceAxisKind,
      [MaybeNullWhen(false)] out IEnumerable<AxialJointElement> result)
   {
      // From must match the connection and To must match the trace's begin connection point;
      // otherwise there is nothing to enumerate.
      if (!jointElement.CanBeUsedFor(connectionForJointElement, traceGeometry.BeginConnectionPoint))
      {
         result = null;
         return false;
      }

      var relocatedJointElements = jointElement.GetRelocatedVariationsForFromSide(connectionForJointElement, default(NotFixedOrientationStrategy));

      if (traceAxisKind == TraceAxisKind.ByStructureAxis)
      {
         result = GetAxialJointElementVariationsForStructureAxisKind(connectionForJointElement, traceGeometry, toRelocateTraceGeometry, relocatedJointElements);
         // True is returned as soon as the fit check passes, but the sequences are lazy, so
         // nothing is computed until the caller enumerates them and they may still turn out empty.
         return true;
      }

      result = GetAxialJointElementVariationsForOtherAxisKinds(connectionForJointElement, traceAxisKind, relocatedJointElements);
      return true;
   }

   public static bool TryRotateAxialJointElementWithFixedFromAxisPosition(AxialJointElement axialJointElement, Angle rotation,
      [MaybeNullWhen(false)] out AxialJointElement result)
   {
      Guard.ThrowIf.Argument.IsNull(axialJointElement);

      result = null;

      // A From side with fixed orientation can't be turned, so the method fails with result left
      // null.
      if (axialJointElement.JointElement.From.IsOrientationFixed())
      {
         return false;
      }

      var connectionPoint = axialJointElement.JointElement.From;
      var matrix = connectionPoint.Matrix;
      var direction = connectionPoint.Direction;
      // The From coordinate system is rotated about its negated direction, and the element is then
      // relocated so its From side takes the rotated matrix.
      var coordinateSystemAxis = -direction;
      var rotatedTransformationMatrix = matrix.RotateCoordinateSystem(coordinateSystemAxis, rotation);
      var relocatedJointElement = axialJointElement.JointElement.RelocateFromSide(rotatedTransformationMatrix);

      var fromTraceAxisPosition = axialJointElement.FromTraceAxisPosition;

      // The previous From trace axis position is reused and no connection is passed, so only the
      // element's geometry changes.
      return TryCreateAxialJointElement(null, relocatedJointElement, fromTraceAxisPosition, out result);
   }

   private static IEnumerable<AxialJointElement> GetAxialJointElementVariationsForStructureAxisKind(
      ConnectionForJointElement connectionForJointElement, TraceGeometry traceGeometry, bool toRelocateTraceGeometry,
      IEnumerable<JointElement> relocatedJointElements)
   {
      // Each relocated variant is first checked against the trace geometry along the structure
      // axis, and variants that fail yield nothing.
      foreach (var jointElement in relocatedJointElements)
      {
         if (jointElement.VerifyTraceDescriptionByStructureAxis(connectionForJointElement, traceGeometry,
                toRelocateTraceGeometry))
         {
            // Axis kinds are tried in the helper's order and the first that builds an element
            // wins, so each variant yields at most one result.
            foreach (var traceAxisKind in TraceAxisKindHelper.TraceAxisKindsWithoutByStructure)
            {
               var realAxisPositionForFrom = connectionForJointElement.GetTraceAxisPosition(traceAxisKind);

               if (TryCreateAxialJointElement(connectionForJointElement, jointElement, realAxisPositionForFrom, out var axialJointElement))
               {
                  yield return axialJointElement;
                  break;
               }
            }
         }
      }
   }

   private static IEnumerable<AxialJointElement> GetAxialJointElementVariationsForOtherAxisKinds(ConnectionForJointElement connectionForJointElement,
      TraceAxisKind traceAxisKind, IEnumerable<JointElement> relocatedJointElements)
   {
      // Because this method is an iterator, the check runs when enumeration starts, not when the
      // method is called.
      Guard.ThrowIf.Precondition.Failed(traceAxisKind != TraceAxisKind.ByStructureAxis);

      // Unlike the structure-axis path, one From axis position is computed up front and shared by
      // every variant, and variants that fail to build are skipped.
      var axisPositionForFrom = connectionForJointElement.GetTraceAxisPosition(traceAxisKind);

      foreach (JointElement jointElement in relocatedJointElements)
      {
         if (TryCreateAxialJointElement(connectionForJointElement, jointElement, axisPositionForFrom, out var axialJointElement))
         {
            yield return axialJointElement;
         }
      }
   }

   private static bool TryCreateAxialJointElement(ConnectionForJointElement? connectionForJointElement, JointElement jointElement,
      Position3D realAxisPositionForFrom, [MaybeNullWhen(false)] out AxialJointElement result)
   {
      ConnectionPointParameters cpFrom = jointElement.From;
      // To has its Z direction reverted around Y before the second axis position is derived from
      // both connection points and the From axis position.
      ConnectionPointParameters cpTo = jointElement.To.RevertZDirectionAroundY();
      var secondAxisPosition = TraceAxisKindHelper.GetSecondAxisPosition(cpFrom, cpTo, realAxisPositionForFrom);

      // connectionForJointElement is null on the rotation path.
      return AxialJointElement.TryCreate(jointElement, connectionForJointElement, realAxisPositionForFrom, secondAxisPosition, out result);
   }
}
