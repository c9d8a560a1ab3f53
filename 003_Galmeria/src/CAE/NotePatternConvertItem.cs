/*
 * Serializable tree item that refers to a note pattern by its type name and name. It resolves the
 * pattern lazily through the note service and borrows the pattern's text and image for display.
 * Only Name and TypeName are marked for serialization, so after loading the pattern is found again
 * from them on first access.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
	[ItemSerializable]
	public class NotePatternConvertItem : Item
	{
		private NotePatternItem _patternItem;
		private string _name;
		private string _typeName;

		public NotePatternConvertItem()
		{
		}

		public NotePatternConvertItem(NotePatternItem notePatternItem)
		{
			PatternItem = notePatternItem;
		}

		public override string Text
		{
			get
			{
				if (PatternItem != null)
				{
					return PatternItem.Text;
				}

				// With no resolvable pattern, the item shows empty text.
				return string.Empty;
			}
		}

		public override Enum Image
		{
			get
			{
				if (PatternItem != null)
				{
					return PatternItem.Image;
				}
				return base.Image;
			}
		}

		public NotePatternItem PatternItem
		{
			get
			{
				// If the note service returns null, the lookup is repeated on every access. Once
				// found, the pattern stays cached until PatternItem is set again, even if Name or
				// TypeName change later.
				if (_patternItem == null)
				{
					var notePatStat = CaeModule.NoteService.GetPattern();
					_patternItem = notePatStat.GetPatternItem(TypeName, Name);
				}
				return _patternItem;
			}
			set
			{
				// A null value throws here. Setting copies the pattern's keys, so they serialize
				// with the item.
				Name = value.Name;
				TypeName = value.TypeName;
				_patternItem = value;
				OnTextChanged();
			}
		}

		[ItemPropertySerializable]
		public override string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnTextChanged();
			}
		}

		[ItemPropertySerializable]
		public string TypeName
		{
			get { return _typeName; }
			set
			{
				_typeName = value;
				OnTextChanged();
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var items = new List<ContextMenuCommandItem>();
			// A root item gets an empty menu. Otherwise, the delete entry removes this item from
			// its parent's children.
			if (Parent != null)
			{
				ContextMenuCommandItem delPatternMenu = new ContextMenuCommandItem("Удалить");
				delPatternMenu.Image = Galmeria.Platform.Images.DeleteEntity;
				delPatternMenu.ClickDelegate += eventArgs =>
			   {
				   Parent.Children.Remove(this);
			   };
				items.Add(delPatternMenu);
			}
			return items;
		}
	}
}
