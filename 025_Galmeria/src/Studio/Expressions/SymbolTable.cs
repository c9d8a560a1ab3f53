/*
 * Keeps symbols in insertion order and adds them singly or in bulk. Find looks a symbol up by its
 * name.
 */
using System.Collections.Generic;

namespace Galmeria.Studio.Expressions
{
	class SymbolTable
	{
		public List<SymbolTableObject> SymbolTableObjects { get; } = new List<SymbolTableObject>();

		public SymbolTableObject undefObj;

		public SymbolTable(Parser parser)
		{
			this.undefObj = new SymbolTableObject(
				"undef", SymbolTableObjectsType.undef, null);
		}

		public SymbolTableObject NewObj(
			string name, SymbolTableObjectsType type, SymbolTableObject.VariableValue value)
		{
			var so = new SymbolTableObject(name, type, value);
			this.SymbolTableObjects.Add(so);

			return so;
		}

		/// <summary>
		/// Find scans the list with an exact, case-sensitive match. If two symbols share a name,
		/// the one added first wins. A miss returns the shared undef object, never null.
		/// </summary>
		public SymbolTableObject Find(string name)
		{
			foreach (var symbolTableObject in this.SymbolTableObjects)
			{
				if (symbolTableObject.Name == name)
				{
					return symbolTableObject;
				}
			}

			return this.undefObj;
		}

		public void AddRange(List<SymbolTableObject> objects)
		{
			this.SymbolTableObjects.AddRange(objects);
		}
	}
}
