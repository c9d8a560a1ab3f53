/*
 * Interface-only attribute that holds a name and a FamilyFacadeId built from a string. Both
 * arguments must be non-null. GetPredefinedFamilyFacadeType locates the interface that carries it.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

using Galmeria.ModelsRepository.DataProvider;
using Guard;

[AttributeUsage(AttributeTargets.Interface)]
public sealed class PredefinedFamilyAttribute : Attribute
{
  public FamilyFacadeId FacadeId { get; }
  public string Name { get; }

  public PredefinedFamilyAttribute(string facadeId, string name)
  {
    Guard.ThrowIf.Argument.IsNull(name);
    Guard.ThrowIf.Argument.IsNull(facadeId);

    FacadeId = new(new(facadeId));
    Name = name;
  }
}
