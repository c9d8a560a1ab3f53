/*
 * Delegate types that take a trace segment. They create a bend or a straight section, configure an
 * element that has already been created, or read a number or a smoothing flag for that segment.
 */
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator
{
    public delegate void ConfigurateBendDelegate(ITraceSegment traceSeg, CwElemBendBase bend);
    public delegate void ConfigurateStraightSectionDelegate(ITraceSegment traceSeg, CwElemStraightSectionBase straightSection);
    public delegate CwElemBendBase CreateBendDelegate(ITraceSegment traceSeg);
    public delegate CwElemStraightSectionBase CreateStraightSectionDelegate(ITraceSegment traceSeg);
    public delegate double GetDoubleParamDelegate(ITraceSegment traceSeg);
    public delegate bool GetIsSmoothedDelegate(ITraceSegment traceSeg);
}
