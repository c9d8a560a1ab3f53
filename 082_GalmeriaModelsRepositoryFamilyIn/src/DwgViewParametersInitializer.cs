/*
 * Gives each new DWG view parameters family its default document and view scales, both read from
 * the shared DefaultViewParameters constants.
 */
using System;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DefaultFamilyParameters;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор семейства <see cref="IDwgViewParameters"/>
/// </summary>
[PredefinedFamilyInitializer]
public sealed class DwgViewParametersInitializer : IPredefinedFamilyInitializer<IDwgViewParameters>
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType"/>
   public Type FacadeType
      => typeof(IDwgViewParameters);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize"/>
   public void Initialize(IFamilyFacadePropertiesSetter<IDwgViewParameters> familyInitializer)
   {
      // A null setter throws here, before either scale is written.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // ViewScale is filled from the DwgScale constant rather than a constant named after it, and
      // both writes chain on the same setter.
      familyInitializer
         .SetProperty(p => p.DocumentScale, DefaultViewParameters.DocumentScale)
         .SetProperty(p => p.ViewScale, DefaultViewParameters.DwgScale);
   }
}
