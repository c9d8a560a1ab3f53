/*
 * CaeSchemaRootItem is a serializable tree root for schema configurations, with fixed text
 * "Конфигурации СС" and a fixed icon.
 */
namespace Galmeria.SCS.Reports.SchemaReport {
	using System;
	using Galmeria.Studio.Reflection;
	using Galmeria.Studio.Tree;

	[ItemSerializable]
	public sealed class CaeSchemaRootItem : ItemComposite {
		public override string Text {
			get {
				return "Конфигурации СС";
			}
		}

		public override Enum Image {
			get {
				return ObjectLib.WireCommon.Images.DimensionRecord;
			}
		}

	}
}
