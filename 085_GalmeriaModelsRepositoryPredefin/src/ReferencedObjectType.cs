namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// The third value refers to a family inside a product instance.
    /// </summary>
    public enum ReferencedObjectType
	{
		Product, ProductInstance, FamilyInstanceOfProductInstance
	}
}
