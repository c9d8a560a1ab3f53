/*
 * Adds lighting data to a Revit family instance, reading flux, power, tilt and the photometric
 * cache from the instance, its type and its light type. The optic and reference axes are built
 * from the tilt and mapped through the given transform and the instance transform. The light
 * source transform is read by opening the family document temporarily.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Lighting;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.Types.Common;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class LightingFixtureInstance : RevitFamilyInstance, ILightingFixtureInstance
	{
		public LightingFixtureInstance(FamilyInstance revitElement)
			: base(revitElement)
		{
		}

		#region ILightingFixtureInstance Members

		LightUtilizationRate ILightingFixtureInstance.RoomCoefficientUtilization
		{
			get { return LightUtilizationRate.FromParts(Element.get_Parameter(BuiltInParameter.LIGHTING_ROOM_CU).AsDouble()); }
		}

		public LuminousFlux TotalFlux
		{
			get
			{
				var lightType = LightType.GetLightTypeFromInstance(Element.Document, Element.Id);
				// Flux is initial intensity times loss factor; for example, 1000 with a loss
				// factor of 0.8 gives 800 lumens.
				return LuminousFlux.FromLumens(lightType.GetInitialIntensity().InitialIntensityValue * lightType.GetLossFactor().LossFactorValue);
			}
		}

		public string LightPhotometricFileCache
		{
			get
			{
				var param = ((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE_CACHE);
				return param == null ? null : param.AsString();
			}
		}

		private Angle TiltAngle
		{
			get
			{
				var param = ((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.FBX_LIGHT_SPOT_TILT_ANGLE);
				// A type without a tilt parameter is treated as having zero tilt.
				return param == null ? Angle.Zero : Angle.FromRadians(param.AsDouble());
			}
		}

		public Vector3D GetOpticAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, "transform");
			// Inverts the given transform, multiplies it by the inverse of the instance transform,
			// and inverts the product to get the mapping for the family-space axis.
			var transformToFamily = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();
			var opticAxis = Vector3D.XAxis;
			// The X axis is tilted about -Y by the spot tilt and then reversed, so with zero tilt
			// the axis points along -X before mapping.
			opticAxis = opticAxis.Rotate(-Vector3D.YAxis, TiltAngle);
			return transformToFamily.OfVector(-opticAxis.GetNormalized());
		}

		public Vector3D GetReferenceAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, "transform");
			var transformToFamily = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();
			var refAxis = Vector3D.XAxis;
			// Subtracting a quarter turn places the reference axis at right angles to the optic
			// axis, in the same plane.
			refAxis = refAxis.Rotate(-Vector3D.YAxis, TiltAngle - Angle.HalfPi);
			return transformToFamily.OfVector(-refAxis.GetNormalized());
		}

		public Power Power
		{
			// The type's wattage is divided by the same 10.7639 used for circuit loads.
			get { return Power.FromWatts(((FamilyInstance)Element).Symbol.get_Parameter(BuiltInParameter.RBS_ELEC_REAL_WATTAGE).AsDouble() / 10.7639); }
		}

		public ITransform GetLightSourceTransform()
		{
			var family = ((FamilyInstance)Element).Symbol.Family;
			var familyDocument = Element.Document.EditFamily(family);
			try
			{
				var lightFamily = LightFamily.GetLightFamily(familyDocument);
				return new Galmeria.RPlatform.Realization.Geometry.Transform(lightFamily.GetLightSourceTransform());
			}
			finally
			{
				// The family document is closed without saving even when reading the light family
				// fails, so the opened copy is not left open.
				familyDocument.Close(false);
			}
		}

		#endregion
	}
}
