namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    /// <summary>
    /// The third value refers to a family inside a product instance.
    /// </summary>
    public enum ReferencedObjectType
	{
		Product, ProductInstance, FamilyInstanceOfProductInstance,

		// The names the basic-data facades (077) use.
		Object = Product, Instance = ProductInstance
	}
}
