/*
 * A serializable root of note patterns whose children are NotePatternItem entries, each tied to a
 * table of the document schema named by SchemaName. It saves and loads itself through
 * ItemSerializer, keeping the file in Path, and after loading walks its tree to end the loading
 * state and run each note item's checks. Objects are matched to items through each item's table
 * type, both when processing an object into messages and for lookups by type, name or category.
 */
using System;
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.NoteCore
{
	[ItemSerializable]
    public class NotePattern : NoteItem , IPattern
	{
		public NotePattern()
		{
			// Starts in loading state; DoDelayChecking clears it after Load or Check.
			IsLoading = true;
			Image = Images.Note;
			IsCategorized = true;
		}


		public override string Text
		{
			get
			{
				return "Выноски";
			}
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var pItems = new List<ContextMenuCommandItem>();
			if (!isReadOnly)
			{
				var addItem = new ContextMenuCommandItem("Добавить выноску");
				addItem.Image = Images.Add;
				addItem.ClickDelegate = AddClick;
				pItems.Add(addItem);
			}
			return pItems;
		}

		private void AddClick(MenuItemClickEventArgs eventArgs)
		{
			// Table choice: none means no item, one is used directly, several go to a selection
			// dialog; a null table afterwards adds nothing.
			DocSchema schema = DocSchema;
			if (schema.SchemaTables.Count == 0)
				return;
			DocSchemaTable table = null;
			if (schema.SchemaTables.Count == 1)
			{
				table = schema.SchemaTables[0];
			}
			else
			{
				DocCoreUtils.DocCoreUIService.SelectTables(out table, schema.SchemaTables);
			}
			if (table == null)
				return;
            // The schema's document item type is instantiated and must be a NotePatternItem,
            // otherwise nothing is added.
            var patrenItem = Activator.CreateInstance(schema.DocumentItemType) as NotePatternItem;
			if (patrenItem == null)
				return;

			// Defaults are filled first, so the type name and display name taken from the table
			// replace any defaults set there.
			patrenItem.CreateDefault();
			patrenItem.TypeName = table.Name;
			patrenItem.Name = ResourceExtractor.ExtractString(table.TableAttribute.Text);
			Children.Add(patrenItem);
		}



		public bool IsLoading { get; set; }
        private DocSchema _docSchema;

        public override DocSchema DocSchema
        {
            get
            {
                if (_docSchema == null)
                {
                    _docSchema = DocSchema.GetSchema(SchemaName);
                }
                return _docSchema;
            }
        }

		[ItemPropertySerializable]
		public string SchemaName { get; set; } 

		#region Save/Load
		/// <summary>
		/// Recursive walk: a NotePattern node leaves loading state, every NoteItem node, the root
		/// included, runs DoChecking, then each composite child is visited the same way.
		/// </summary>
		private static void DoDelayChecking(IItemComposite composite)
		{
			var np = composite as NotePattern;
			if (np != null)
				np.IsLoading = false;

			var pi = composite as NoteItem;
			if (pi != null)
				pi.DoChecking();
			foreach (var item in composite.Children)
			{
				if (item is IItemComposite)
					DoDelayChecking(item as IItemComposite);
			}
		}



		public void Save()
		{
            // Without a Path, Save writes nothing; SaveAs, Load or CreateNew provides it.
            if (!string.IsNullOrEmpty(Path))
            {
                ItemSerializer.Serializer.Save(Path, this);
            }
		}

        public string Path { get; private set; }

		public void SaveAs(string path)
		{
			Path = path;
            ItemSerializer.Serializer.Save(Path, this);
		}

		public void Check()
		{
			DoDelayChecking(this);
		}

		/// <summary>
		/// Returns null when the file does not deserialize to a NotePattern; otherwise Path is
		/// recorded and checks run before the pattern is returned.
		/// </summary>
		public static NotePattern Load(string path)
		{
            var load = ItemSerializer.Serializer.Load(path);
            var np = load as NotePattern;
            if (np != null)
            {
                np.Path = path;
                DoDelayChecking(np);
                return np;
            }
            return null;
		}

        public static NotePattern CreateNew(string filePath, string schemaName)
        {
            NotePattern notePattern = new NotePattern();
            notePattern.SchemaName = schemaName;
            // The new pattern is written to filePath, which becomes its Path, so Save on the
            // returned object writes there.
            notePattern.Path = filePath;
            ItemSerializer.Serializer.Save(filePath, notePattern);
            return notePattern;
        }
		#endregion SaveLoad

		#region Checking Module Logic

		/// <summary>
		/// Collects messages from each child whose table type is assignable from the object's
		/// runtime type, e.g. an item for a base class also processes derived objects; children
		/// without a table are skipped.
		/// </summary>
		public List<string> Process(object obj)
		{
			var result = new List<string>();
			foreach (NotePatternItem item in this.Children)
			{
				if (item.SchemaTable == null)
					continue;
				if ((item.SchemaTable.TableType.IsAssignableFrom(obj.GetType())))
				{
					result.AddRange(item.Process(obj));
				}
			}
			return result;
		}

		#endregion Checking Module Logic

		#region Module DB helpers for notes

		public NotePatternItem GetPatternItem(Type type, string patternItemName)
		{
			var result = GetPatternItems(type);
			foreach (var item in result)
			{
				if (item.Name == patternItemName)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Per-type cache of GetPatternItems results: the first list built for a type is returned
		/// on every later call, and that same list instance is handed to each caller.
		/// </summary>
		Dictionary<Type, List<NotePatternItem>> _typeDict = new Dictionary<Type, List<NotePatternItem>>();
		public List<NotePatternItem> GetPatternItems(Type type)
		{
			if (_typeDict.ContainsKey(type))
                return _typeDict[type];

			var result = new List<NotePatternItem>();
			
			foreach (NotePatternItem patternItem in Children)
			{
				if (patternItem.SchemaTable == null)
					continue;
				if (patternItem.SchemaTable.TableType.IsAssignableFrom(type))
					result.Add(patternItem);
			}
			_typeDict.Add(type, result);
			return result;
		}

        /// <summary>
        /// Returns the first item for the type whose Category equals category exactly, or null.
        /// </summary>
        public NotePatternItem GetPatternItemByCategory(Type type, string category)
        {
            var result = GetPatternItems(type);
            foreach (var item in result)
            {
                if (item.Category == category)
                    return item;
            }
            return null;
        }

		/// <summary>
		/// Resolves the type name through the schema's table, returning null without a schema or
		/// table, then searches that table type by item name.
		/// </summary>
		public NotePatternItem GetPatternItem(string typeName, string patternItemName)
		{
            if (DocSchema == null)
                return null;
            DocSchemaTable table = DocSchema.GetTable(typeName);
            if (table == null)
                return null;
            return GetPatternItem(table.TableType, patternItemName);
    
		}

        public List<NotePatternItem> PatternItems
        {
            get
            {
                return this.GetChildren<NotePatternItem>();
            }
        }

		#endregion Module DB helpers for notes
    }
}
