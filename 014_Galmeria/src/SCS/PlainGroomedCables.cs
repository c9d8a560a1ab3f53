/*
 * Describes one shelf and the cables lying on it. FillCablesList rebuilds the flat cable list from
 * the grooming spaces, so Spaces must be set before it is called. CablesCollapsed then merges that
 * list into one entry per database cable and cable type.
 */
using System;
using System.Collections.Generic;

using Galmeria.Studio.DocCore;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	[NoteTable(Text = "Полка с кабелями")]
	public class PlainGroomedCables
	{
		/// <summary> Обозначение полки</summary>
		[NoteField(Text = "Обозначение полки")]
		public String PlainName { get; set; }

		private List<GroomingSpaceItem> _spaces;
		public List<GroomingSpaceItem> Spaces { get { return _spaces; } set { _spaces = value; } }

		private List<GroomingCableItem> _cables = new List<GroomingCableItem>();
		
		/// <summary> Список кабелей на полке</summary>
		[NoteField(Text = "Список кабелей на полке")]
		public List<GroomingCableItem> Cables
		{
			get
			{
				return _cables;
			}
		}

		/// <summary> Список кабелей на полке. Группированые по кабелю в БД.</summary>
		[NoteField(Text = "Список кабелей на полке. Группированые по кабелю в БД.")]
		public List<GroomingCableItem> CablesCollapsed
		{
			get
			{
				// The groups are rebuilt on every read, and their counts are summed from the flat
				// list. For example, entries A(2), B(1) and A(3) give A with 5 and B with 1.
				var segs = new List<GroomingCableItem>();
				foreach (GroomingCableItem cab in this._cables)
				{
					var seg = this.GetGroupCableByDbId(segs, cab);
					seg.CableCount += cab.CableCount;
				}

				return segs;
			}
		}

		private GroomingCableItem GetGroupCableByDbId(List<GroomingCableItem> segs, GroomingCableItem cable)
		{
			foreach (GroomingCableItem seg in segs)
			{
				// Two entries share a group only when both DbId and CableType match.
				if (seg.Cable.DbId == cable.Cable.DbId && seg.Cable.CableType == cable.Cable.CableType)
					return seg;
			}

			GroomingCableItem newseg = new GroomingCableItem();
			newseg.Cable = cable.Cable;
			// The new group starts at zero because the caller adds the current entry's count right
			// after.
			newseg.CableCount = 0;
			segs.Add(newseg);
			return newseg;
		}

		internal void FillCablesList()
		{
			// Clearing first keeps repeated calls from duplicating cables.
			this._cables.Clear();
			foreach (GroomingSpaceItem space in this.Spaces)
			{
				this.Cables.AddRange(space.GetSpaceCables());
			}
		}
	}
}
