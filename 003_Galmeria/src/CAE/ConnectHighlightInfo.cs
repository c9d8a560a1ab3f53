/*
 * Carries the result of a connection analysis: the master object and four id lists.
 * CaeObjectHighlightService.HightlightStructure paints these lists yellow, green, red and
 * yellow-green. Each list is created on first read, so callers can Add to it directly and never
 * get null.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
	///<summary>Данные о результатах анализа состояния связи</summary>
	public class ConnectHighlightInfo
	{
		/// <summary>
		/// The backing fields stay null until their property is first read. Repeated reads then
		/// return the same list.
		/// </summary>
		private List<GlobalId> _yellowObjects;
		private List<GlobalId> _greenObjects;
		private List<GlobalId> _redObjects;
		private List<GlobalId> _yellowGreenObjects;	

		///<summary>Объект, к которому применяют связи</summary>
		public AcadMasterSlaveObject Master;

		///<summary>Жесткие связи</summary>
		public List<GlobalId> YellowObjects
		{
			get
			{
				if (_yellowObjects == null)
					_yellowObjects = new List<GlobalId>();

				return _yellowObjects;
			}
		}

		///<summary>Отсутствующие связи</summary>
		public List<GlobalId> GreenObjects
		{
			get
			{
				if (_greenObjects == null)
					_greenObjects = new List<GlobalId>();

				return _greenObjects;
			}
		}

		///<summary>Объекты, препятствующие установке соединений</summary>
		public List<GlobalId> RedObjects
		{
			get
			{
				if (_redObjects == null)
					_redObjects = new List<GlobalId>();

				return _redObjects;
			}
		}

		///<summary>"Дружеские"объекты</summary>
		public List<GlobalId> YellowGreenObjects
		{
			get
			{
				if (_yellowGreenObjects == null)
					_yellowGreenObjects = new List<GlobalId>();

				return _yellowGreenObjects;
			}
		}
	}
}
