/*
 * Gives each new space grip family a default name, read from the shared Strings.Grip resource and
 * written through the setter.
 */
using System;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Resources;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор полей семейства "<see cref="ISpaceGrip">Видовая привязка</see>"
/// </summary>
[PredefinedFamilyInitializer]
public sealed class SpaceGripInitializer : IPredefinedFamilyInitializer<ISpaceGrip>
{
   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType"/>
   public Type FacadeType
      => typeof(ISpaceGrip);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize"/>
   public void Initialize(IFamilyFacadePropertiesSetter<ISpaceGrip> familyInitializer)
   {
      // Rejects a null setter before the name is written.
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // Name is the only property this initializer writes; other grip properties are left
      // untouched by it.
      familyInitializer.SetProperty(s => s.Name, Strings.Grip);
   }
}
