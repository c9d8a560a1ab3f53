/*
 * Table node of a pattern tree: a group item that is its own table item and answers sub-group
 * field queries from its column children.
 */
using System;
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore
{
	[ItemSerializable]
	public class PatternTableItem : PatternGroupItem
	{
		public PatternTableItem()
		{
			Image = Images.Indicator_PlayList;
			Text = "Таблица";

			HasEndSpaceLine = true;
		}

        [PropertyOrder(3)]
		[Property(Text = "Имя таблицы", Category = "Вывод в документ")]
		[ItemPropertySerializable]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		protected internal override PatternTableItem GetTableItem()
		{
			return this;
		}
		public override string Category => @"Таблицы";

        /// <summary>
        /// Collects the mask parts of every column whose Text equals part, keyed by the schema
        /// table's type. The result is empty when no schema table is bound or no column matches.
        /// </summary>
        public override Dictionary<Type, List<MaskPart>> GetSubGroupFields(string part)
        {
            var result = new Dictionary<Type, List<MaskPart>>();
            if (SchemaTable == null) return result;
            var columnItems = GetChildren<PatternTableColumnItem>();
            foreach (var columnItem in columnItems)
            {
                if (columnItem.Text != part) continue;
                // Parts of several columns with the same Text are merged into one new list.
                if (result.TryGetValue(SchemaTable.TableType, out var parts))
                {
                    // Copying first keeps the first column's own MaskParts list, which is stored
                    // by reference, from growing.
                    var merged = new List<MaskPart>(parts);
                    merged.AddRange(columnItem.MaskParts);
                    result[SchemaTable.TableType] = merged;
                }
                else
                {
                    result.Add(SchemaTable.TableType, columnItem.MaskParts);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike GetSubGroupFields, this does not need a schema table, so it can return true while
        /// that method returns an empty map.
        /// </summary>
        public override bool CheckSubGroupFields(string part)
        {
            var columnItems = GetChildren<PatternTableColumnItem>();
            foreach (var columnItem in columnItems)
            {
                if (columnItem.Text == part) return true;
            }
            return false;
        }
    }
}
