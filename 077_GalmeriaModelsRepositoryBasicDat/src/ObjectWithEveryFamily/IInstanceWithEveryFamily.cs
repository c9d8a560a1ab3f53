namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    /// <summary>
    /// A product instance seen with the property values of all its families.
    /// </summary>
    public interface IInstanceWithEveryFamily : IObjectWithEveryFamily
    {
    }
}
