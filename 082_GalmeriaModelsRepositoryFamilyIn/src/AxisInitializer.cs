using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.FamilyInitializers;

/// <summary>
/// Инициализатор полей семейства "<see cref="IAxis">Ось</see>"
/// </summary>
[PredefinedFamilyInitializer]
public sealed class AxisInitializer : IPredefinedFamilyInitializer<IAxis>
{
   /// <summary>
   /// Linear interpolation is the starting mode for every new axis; the two points below give it
   /// a start and an end.
   /// </summary>
   private const TraceSegmentInterpolation DefaultTraceSegmentInterpolation = TraceSegmentInterpolation.Linear;
   /// <summary>
   /// A default axis runs from the origin straight up 1000 mm along Z, so a new axis has non-zero
   /// length.
   /// </summary>
   private static readonly IReadOnlyList<Position3D> DefaultInterpolationPoints =
      new[]
      {
         Position3D.Zero,
         new Position3D(Meter.Zero, Meter.Zero, ValueObjectsAccess.Meter.FromMillimeter(1000))
      };

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.FacadeType" />
   public Type FacadeType
      => typeof(IAxis);

   /// <inheritdoc cref="IPredefinedFamilyInitializer{T}.Initialize" />
   public void Initialize(IFamilyFacadePropertiesSetter<IAxis> familyInitializer)
   {
      ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

      // ToList hands each axis its own copy, so edits to one axis's points never reach the shared
      // static array.
      familyInitializer
         .SetProperty((IAxis axis) => axis.TraceSegmentInterpolation, DefaultTraceSegmentInterpolation)
         .SetProperty((IAxis axis) => axis.InterpolationPoints, DefaultInterpolationPoints.ToList());
   }
}
