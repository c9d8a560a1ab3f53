/*
 * One shared object per TFamily. The private constructor leaves Instance as the only Absence for
 * each type argument.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public sealed class Absence<TFamily> where TFamily : IFamilyFacadeBase
{
  public static readonly Absence<TFamily> Instance = new();

  private Absence() { }
}
