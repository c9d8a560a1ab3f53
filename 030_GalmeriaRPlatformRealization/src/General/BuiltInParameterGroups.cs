/*
 * An implementation of IBuiltInParameterGroups that adds no members.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

internal sealed class BuiltInParameterGroups : IBuiltInParameterGroups
{
}
