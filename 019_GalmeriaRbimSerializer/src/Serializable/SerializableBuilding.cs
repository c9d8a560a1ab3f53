/*
 * Describes one building in the serialized model by its number, name and list of levels. All three
 * are set once through the constructor, since the properties have no setters, and the levels list
 * is kept by reference.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableBuilding
	{
		#region Public Properties

		public string Number { get; }
		public string Name { get; }
		public List<SerializableLevel> Levels { get; }
		#endregion

		#region Constructor

		public SerializableBuilding(
			string number,
			string name,
			List<SerializableLevel> levels)
		{
			Guard.ThrowIf.Argument.IsNull(number, nameof(number));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

            Number = number;
			Name = name;
			Levels = levels;
		}
		#endregion
	}	
}
