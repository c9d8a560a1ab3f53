/*
 * Two-valued kind of sweep-line event: Start or End.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

public enum EventType
{
    Start,
    End
}
