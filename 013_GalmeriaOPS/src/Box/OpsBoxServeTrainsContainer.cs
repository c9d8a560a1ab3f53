using System;
using Galmeria.Acad;

namespace Galmeria.OPS.Box
{
	/// <summary>
	/// Контейнер дочерних объектов - шлейфов станции, к которым подключен данный щит.
	/// Объект НЕ присутствует на схемах и проектах, является служебным и необходим для БД.
	/// </summary>
	[UgoType((int) OpsObjectsEnum.OpsTrainServeContainer, Text = "OpsTrainServeContainer", Version = version, IsVisibleInUgoEditor = false)]
	public sealed class OpsBoxServeTrainsContainer : AcadData, IStructureCompose
	{
		public const int version = 2;

		public OpsBoxServeTrainsContainer()
		{
			TitleName = "Обслуживаемые шлейфы";
		}

		#region ITreeContainerItem Members

		public bool IsCanAddToObj
		{
			get { return true; }
		}

		public bool IsCanDownObj
		{
			get { return false; }
		}

		public bool IsCanReplaceObj
		{
			get { return false; }
		}

		public bool IsCanRemoveObj
		{
			get { return false; }
		}

		public bool IsCanUpObj
		{
			get { return false; }
		}

		#endregion

		public override System.Enum Image
		{
			get { return OpsImages.OpsBoxConnection; }
		}
	}
}
