/*
 * Facade information: the facade id, its interface Type, and an indexed read-only list of
 * per-property information.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using DataProvider;
    using Families;
    using System;
    using System.Collections.Generic;

    public interface IFamilyFacadeInformationProvider : IFamilyFacadeIdProvider
    {
        Type IfaceType { get; }

        IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo { get; }
    }
}
