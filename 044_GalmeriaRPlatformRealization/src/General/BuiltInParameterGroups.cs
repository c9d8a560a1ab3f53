/*
 * Implements IBuiltInParameterGroups with a class that declares no members of its own.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class BuiltInParameterGroups : IBuiltInParameterGroups
    {
    }
}
