namespace Galmeria.OPS
{
	/// <summary>
	/// The object type ids (UgoType) of the OPS objects that name theirs through this enum; the values are
	/// those of OpsDevices.
	/// </summary>
	public enum OpsObjectsEnum
	{
		NET_CONTROLLER = 5022,
		OpsTrainServeContainer = 5039,
		LINEAR_FPS_COMPLEX = 50011
	}
}
