/*
 * Describes one named symbol by a kind tag and a value. When a VariableValue delegate is set, it
 * is called on every read; otherwise the stored Value is returned.
 */
using System;

namespace Galmeria.Studio.Expressions
{
	public class SymbolTableObject
	{
		public delegate object VariableValue();

		public string Name;
		public SymbolTableObjectsType Type;

		public SymbolTableObject(string name, SymbolTableObjectsType type) : this(name, type, null)
		{
		}

		public SymbolTableObject(string name, Type type) : this(name, type, null)
		{
		}

		/// <summary>
		/// Keeps the kind exactly as given, while the Type-based overloads below derive it.
		/// </summary>
		public SymbolTableObject(string name, SymbolTableObjectsType type, VariableValue value)
		{
			this.Name = name;
			this.Type = type;
			this.VarValue = value;
		}

		/// <summary>
		/// Maps a CLR type onto a kind: float and double become double, int, long and short become
		/// int, and bool becomes bool. A type with no branch here, such as decimal or a null type,
		/// stays undef.
		/// </summary>
		public SymbolTableObject(string name, Type type, VariableValue value)
		{
			this.Type = SymbolTableObjectsType.undef;

			if (type == typeof(double) || type == typeof(float))
			{
				this.Type = SymbolTableObjectsType.@double;
			}

			if (type == typeof(int) || type == typeof(long) || type == typeof(short))
			{
				this.Type = SymbolTableObjectsType.@int;
			}

			if (type == typeof(string))
			{
				this.Type = SymbolTableObjectsType.@void;
			}

			if (type == typeof(bool))
			{
				this.Type = SymbolTableObjectsType.@bool;
			}

			this.Name = name;
			this.VarValue = value;
		}

		public VariableValue VarValue
		{
			get; 
			set;
		}

		public object GetValue()
		{
			return this.VarValue == null
				? this.Value
				: this.VarValue();
		}

		public object Value
		{
			get;
			set;
		}
	}
}
