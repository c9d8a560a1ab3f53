/*
 * Marks each new specification project family as included in the specification by default, using
 * the same null-checked setter pattern as the other family initializers.
 */
using System;
using Galmeria.ModelsRepository.BasicData.Specification;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор полей типа документа "Спецификация"
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SpecificationProjectInitializer : IPredefinedFamilyInitializer<ISpecificationProject>
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType" />
   public Type FacadeType => typeof(ISpecificationProject);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize" />
   public void Initialize(IFamilyFacadePropertiesSetter<ISpecificationProject> familyInitializer)
   {
      // A null setter throws here rather than on the SetProperty call below.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // Only this flag is written, and the value SetProperty returns is not used.
      familyInitializer
         .SetProperty(x => x.IncludeInSpecification, true);
   }
}
