/*
 * Decides whether a product instance's transformation is realigned for its graphic symbol. It
 * inverts the view-projection matrix and takes the Z axis of that inverse as the projection
 * normal. When the normal is parallel to the X, Y or Z world axis, it returns the instance
 * transformation aligned to Z. Otherwise the initial transformation is returned unchanged.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Geometry;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentProductInstanceWithGraphicSymbolTransformationProvider : IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
{
   public TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation(TransformationMatrixStruct initialProductInstanceTransformation, TransformationMatrixStruct viewProjectionTransformation)
   {
      var viewTransformation = viewProjectionTransformation.Inverse();
      var projectionNormal = viewTransformation.ZAxis();
      if (!IsNormalOfOrthogonalProjection(in projectionNormal))
      {
         return initialProductInstanceTransformation;
      }

      return initialProductInstanceTransformation.GetNormalAlignedTransformation(Vector3.ZAxis);
   }

   private static bool IsNormalOfOrthogonalProjection(in Vector3 projectionNormal)
   {
      // A normal that is tilted off every axis, as in an oblique view, fails all three tests.
      return projectionNormal.IsParallel(in Vector3.XAxis) || projectionNormal.IsParallel(in Vector3.YAxis) || projectionNormal.IsParallel(in Vector3.ZAxis);
   }
}
