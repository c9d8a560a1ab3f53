/*
 * Describes a trace end point, either as a joint-element connection whose point position becomes
 * Center, or as a bare surface point that has only a center. IsSurfaceConnection reports the
 * connection-less form. AlignOrientationToFindTraceAxis builds a new, reoriented instance only
 * when both sides have a connection and the axis kind calls for it.
 */
using JetBrains.Annotations;

using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

public sealed class TraceConnectionPointParameters
{
    public TraceConnectionPointParameters(ConnectionForJointElement connectionForJointElement)
    {
        ThrowIf.Argument.IsNull(connectionForJointElement);
        ConnectionForJointElement = connectionForJointElement;
        Center = connectionForJointElement.ConnectionPoint.Position;
    }

    /// <summary>
    /// This form leaves ConnectionForJointElement null, so IsSurfaceConnection returns true for it.
    /// </summary>
    public TraceConnectionPointParameters(Position3D center)
    {
        Center = center;
    }

    [PublicAPI]
    public ConnectionForJointElement? ConnectionForJointElement { get; }

    public Position3D Center { get; }

    public TraceConnectionPointParameters AlignOrientationToFindTraceAxis(
        TraceConnectionPointParameters referenceConnection,
        TraceAxisKind traceAxisKind)
    {
        ThrowIf.Argument.IsNull(referenceConnection);
        // A surface point on either side, or a middle-center or structure-axis kind, keeps the
        // current orientation and returns this same instance rather than a copy.
        if (ConnectionForJointElement == null
            || referenceConnection.ConnectionForJointElement == null
            || traceAxisKind == TraceAxisKind.MiddleCenter
            || traceAxisKind == TraceAxisKind.ByStructureAxis)
        {
            return this;
        }

        return new TraceConnectionPointParameters(
            ConnectionForJointElement.AlignOrientationOfConnectionToFindTraceAxis(
                referenceConnection.ConnectionForJointElement));
    }

    public bool IsSurfaceConnection()
    {
        return ConnectionForJointElement is null;
    }
}
