namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations
{
    /// <summary>
    /// Sets the properties of a family being attached; the values are kept until the pending
    /// changes are applied.
    /// </summary>
    public interface ITransientFamilyFacadePropertiesSetter
    {
    }

    public interface ITransientFamilyFacadePropertiesSetter<TFacade> :
        IFamilyFacadePropertiesSetterBase<TFacade, ITransientFamilyFacadePropertiesSetter<TFacade>>,
        ITransientFamilyFacadePropertiesSetter
        where TFacade : IPredefinedFamilyFacade
    {
    }
}
