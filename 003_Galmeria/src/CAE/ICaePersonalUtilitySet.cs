/*
 * Exposes a utility Type together with an AcadUtilitySet instance, both read-only.
 */
using System;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface ICaePersonalUtilitySet
    {
        //список - вспомогательное оборудование
        Type PersonalUtilityType { get; }
        AcadUtilitySet PersonalUtility { get; }
    }
}
