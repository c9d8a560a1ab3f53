using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.OPS.Box
{
    [UgoType( 5041, Text = "BoxLink", Version = version, IsVisibleInUgoEditor = false  )]
    public sealed class OpsBoxLink : AcadData
    {
        public const int version = 2;
        public OpsBoxLink()
		{
			// A link is always created as a slave object.
			_isSlave = true;
		}

        /// <summary>
		/// Признак обратного подключения
		/// </summary>
		[UgoProperty]
		[Property( Text = "IsReturn" )]
		public bool IsReturn { get; set; }

		/// <summary>
		/// Признак того, что по данному линку была проложена трасса
		/// </summary>
        public bool IsRouted { get; set; }

		/// <summary>
		/// Устройство, подключенные к накладке
		/// </summary>
		[Reflection.Property( Text = "Подключенное устройство" )]
		public string LinkedDevice
		{
			get { 
				// Empty text when no master is set; the setter ignores input so the value is
				// display only.
				return Master != null ? Master.TitleName : string.Empty; } set { }
		}
	}
}
