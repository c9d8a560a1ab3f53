/*
 * Lists the trace kinds a segment can become. The attribute gives display names to Tube and
 * Profile only, not to None.
 */
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator
{
    /// <summary>
    /// Типы генерируемой трассы
    /// </summary>
    [EnumAttribute(Trace3dGeneratorTraceType.Tube, "Труба", Trace3dGeneratorTraceType.Profile, "Профиль")]

    public enum Trace3dGeneratorTraceType
    {
        Tube,
        Profile,
        None
    }
}
