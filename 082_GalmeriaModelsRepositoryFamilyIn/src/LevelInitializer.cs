/*
 * Gives each new level family a default name, read from the shared Strings.Level resource and
 * written through the setter on every Initialize call.
 */
using System;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Levels;
using Galmeria.ModelsRepository.BasicData.Resources;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор полей семейства "<see cref="ILevel">Уровень</see>"
/// </summary>
[PredefinedFamilyInitializer]
public sealed class LevelInitializer : IPredefinedFamilyInitializer<ILevel>
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType" />
   public Type FacadeType
      => typeof(ILevel);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize" />
   public void Initialize(IFamilyFacadePropertiesSetter<ILevel> familyInitializer)
   {
      // Rejects a null setter up front, so the name is never written to a missing setter.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // The default name comes from the Strings resource rather than a literal kept in this file.
      familyInitializer.SetProperty(s => s.LevelName, Strings.Level);
   }
}
