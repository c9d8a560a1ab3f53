/*
 * Lighting fixture instance that exposes utilization, flux, power, photometric file data and light
 * axes derived through a transform.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public interface ILightingFixtureInstance : ITypedRevitFamilyInstance
	{
		LightUtilizationRate RoomCoefficientUtilization { get; }
		LuminousFlux TotalFlux { get; }
		string LightPhotometricFileCache { get; }
		Power Power { get; }
		/// <summary>
		/// The optic and reference axes depend on the transform passed in; GetLightSourceTransform
		/// supplies a transform of the matching type.
		/// </summary>
		Galmeria.Geometry.Objects.Vector3D GetOpticAxis(ITransform transform);
		Galmeria.Geometry.Objects.Vector3D GetReferenceAxis(ITransform transform);
		ITransform GetLightSourceTransform();
	}
}
