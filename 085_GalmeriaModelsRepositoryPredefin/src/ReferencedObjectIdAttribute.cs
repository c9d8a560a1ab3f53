/*
 * Attribute carrying one ReferencedObjectType value, stored without checks and exposed under the
 * same name.
 */
using System;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public sealed class ReferencedObjectIdAttribute : Attribute
{
  public ReferencedObjectIdAttribute(ReferencedObjectType referencedObjectType)
  {
    ReferencedObjectType = referencedObjectType;
  }

  public ReferencedObjectType ReferencedObjectType { get; }
}
