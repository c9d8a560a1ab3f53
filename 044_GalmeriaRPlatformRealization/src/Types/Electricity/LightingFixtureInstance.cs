/*
 * Adapts Revit lighting fixture instances to the platform lighting interface. The factory accepts
 * family instances whose MEP model is a lighting device or fixture, then wraps them. The wrapper
 * reads flux, power, tilt and photometric data from the instance and its type. It derives optical
 * and reference axes in a frame the caller supplies, and it opens the family document to get the
 * light source transform.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Lighting;
using Autodesk.Revit.DB.Electrical;

using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Transform = Galmeria.RPlatform.Realization.Geometry.Transform;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class LightingFixtureInstance : RevitFamilyInstance, ILightingFixtureInstance
	{
		public LightingFixtureInstance(FamilyInstance revitElement) : base(revitElement)
		{
		}

		/// <summary>
		/// Explicit interface member, so it is reachable only through ILightingFixtureInstance. The
		/// instance parameter's double is taken as a fraction.
		/// </summary>
		LightUtilizationRate ILightingFixtureInstance.RoomCoefficientUtilization
			=> LightUtilizationRate.FromParts(Element.get_Parameter(BuiltInParameter.RBS_LIGHTING_ROOM_COEFFICIENT_UTILIZATION).AsDouble());

		/// <summary>
		/// Суммарный световой поток
		/// </summary>
		public LuminousFlux TotalFlux
		{
			get
			{
				var lightType = LightType.GetLightTypeFromInstance(Element.Document, Element.Id);

				// Flux is initial intensity times loss factor; for example, 1000 × 0.8 gives 800
				// lumens.
				var fixedTotalFlux = lightType.GetInitialIntensity().InitialIntensityValue * lightType.GetLossFactor().LossFactorValue;

				return LuminousFlux.FromLumens(fixedTotalFlux);
			}
		}

		/// <summary>
		/// Returns null when the type has no such parameter, instead of throwing.
		/// </summary>
		public string LightPhotometricFileCache => ((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.RBS_LIGHTING_EULUMDAT_CACHE)?.AsString();

		private Angle TiltAngle
		{
			get
			{
				var param = ((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.RBS_LIGHTING_TILT_ANGLE);

				// A type without a tilt parameter counts as untilted.
				if(param is null)
				{
					return Angle.Zero;
				}
				
				var rTiltAngle = param.AsDouble();

				return Angle.FromRadians(rTiltAngle);
			}
		}

		/// <summary>
		/// Вычисление вектора оптической оси светильника
		/// </summary>
		/// <param name="transform">Преобразование</param>
		/// <returns>Преобразованный вектор оптической оси светильника</returns>
		public Vector3D GetOpticAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

			// By (AB)⁻¹ = B⁻¹A⁻¹, this combines the instance transform with the supplied one,
			// written through inverses.
			var totalTransform = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();

			var result = Vector3D.XAxis;
			// With zero tilt, X stays unrotated, so after negation the local optic axis is -X.
			result = result.Rotate(-Vector3D.YAxis, TiltAngle);

			// The direction is negated and normalised before the combined transform maps it.
			return totalTransform.OfVector(-result.GetNormalized());
		}

		/// <summary>
		/// Вычисление вектора референсной оси светильника
		/// </summary>
		/// <param name="transform">Преобразование</param>
		/// <returns>Преобразованный референсный вектор светильника</returns>
		public Vector3D GetReferenceAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

			var totalTransform = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();

			var result = Vector3D.XAxis;
			// Rotating by tilt minus π/2 about the same axis keeps this axis perpendicular to the
			// optic axis.
			result = result.Rotate(-Vector3D.YAxis, TiltAngle - Angle.HalfPi);

			return totalTransform.OfVector(-result.GetNormalized());
		}

		/// <summary>
		/// Потребляемая мощность
		/// </summary>
		public Power Power
			=> Power.FromWatts(((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.RBS_LIGHTING_LAMP_WATTS).AsDouble() / ConversionConstants.SquareFeetInSquareMeters);

		public ITransform GetLightSourceTransform()
		{
			var family = ((FamilyInstance)Element).Symbol.Family;

			// EditFamily opens a separate family document, which Revit does not allow while a
			// transaction is open in the project.
			var familyDocument = Element.Document.EditFamily(family);
			try
			{
				return new Transform(Autodesk.Revit.DB.Lighting.LightFamily.GetLightFamily(familyDocument).GetLightSourceTransform());
			}
			finally
			{
				// Closes the family document without saving, even when reading the transform
				// throws.
				familyDocument.Close(false);
			}
		}
	}

	internal sealed class LightingFixtureInstanceFactory : ILightingFixtureInstanceFactory
	{
		public bool IsSuitable(IRevitElement revitElement)
		{
			var element = ((RevitElement)revitElement).Element;

			// Non-family-instances, and instances with any other MEP model, return false.
			return element is FamilyInstance familyInstance && (familyInstance.MEPModel is LightingDevice || familyInstance.MEPModel is LightingFixture);
		}

		public ILightingFixtureInstance Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

			// The cast only succeeds for elements that IsSuitable accepted, so callers check that
			// first.
			return new LightingFixtureInstance((FamilyInstance)((RevitElement)revitElement).Element);
		}
	}
}
