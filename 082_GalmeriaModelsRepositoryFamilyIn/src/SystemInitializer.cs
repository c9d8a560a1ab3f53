/*
 * Gives each new system family a default highlight color, built from fixed sRGB components and
 * written through the setter.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор семейства "<see cref="ISystem"/>" предопределённых семейств
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SystemInitializer : IPredefinedFamilyInitializer<ISystem>
{
   /// <summary>
   /// An instance field, not static, so each SystemInitializer builds its own Color once when
   /// constructed, and Initialize reuses it on every call.
   /// </summary>
   private readonly Color _defaultSystemColor = Color.FromSRgb(255, 0, 0, 255);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType"/>
   public Type FacadeType => typeof(ISystem);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize"/>
   public void Initialize(IFamilyFacadePropertiesSetter<ISystem> familyInitializer)
   {
      // Throws for a null setter before the color is written.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      familyInitializer
         .SetProperty(f => f.HighlightColor, _defaultSystemColor);
   }
}
