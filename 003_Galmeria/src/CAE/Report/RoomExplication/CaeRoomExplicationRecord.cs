using System.Xml.Serialization;
using Galmeria.Acad;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE.Report.RoomExplication
{
	/// <summary>
	/// Запись помещение
	/// </summary>
	[RoomExplTableAttribute(Text = "Запись помещение")]
	public sealed class CaeRoomExplicationRecord
	{
		/// <summary>
		/// Номер помещения
		/// </summary>
		[RoomExplFieldAttribute(Text = "Номер помещения")]
		public string RoomNumber { get; set; }

		/// <summary>
		/// Описание помещения
		/// </summary>
		[RoomExplFieldAttribute(Text = "Описание помещения")]
		public string RoomDesc { get; set; }

		/// <summary>
		/// Примечание
		/// </summary>
		[RoomExplFieldAttribute(Text = "Примечание")]
		public string RoomNote { get; set; }
	}
}
