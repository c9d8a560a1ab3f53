namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    /// <summary>
    /// A product seen with the property values of all its families; it has no parent object.
    /// </summary>
    public interface IProductWithEveryFamily : IObjectWithEveryFamily
    {
    }
}
