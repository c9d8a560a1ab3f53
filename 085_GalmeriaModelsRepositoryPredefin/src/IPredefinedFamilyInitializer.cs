/*
 * The non-generic interface exposes only the facade type, and the generic one initializes that
 * facade's properties through the setter it receives.
 */
using System;
using System.Linq.Expressions;

namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    public interface IPredefinedFamilyInitializer
    {
        Type FacadeType { get; }
    }
    public interface IPredefinedFamilyInitializer<TFacade> : IPredefinedFamilyInitializer
        where TFacade : IPredefinedFamilyFacade
    {
        void Initialize(IFamilyFacadePropertiesSetter<TFacade> familyInitializer);
    }
}
