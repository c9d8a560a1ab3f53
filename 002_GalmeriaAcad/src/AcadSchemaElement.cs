/*
 * A sealed schema node type registered under type code 105, version 2, hidden from the editor,
 * with only a version constant.
 */
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.Acad {
	[UgoTypeAttribute(105, Text = "Объект схемы УГО - элемент", Version = 2, IsVisibleInUgoEditor = false)]
	public sealed class AcadSchemaElement : AcadNode, ISchemaObject
    {
		public const int version = 2;
        public AcadSchemaElement()
        {
        }
	}
}
