/*
 * Configuration item holding a plan's paper id, labelled as debug property.
 */
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    public sealed class UgoListConfigItem : Config
    {
        [ColumnInfo(Name = "PaperId")]
        [PropertyAttribute(Text = "DEBUG: PaperId")]
        public int PaperId { get; set; }
    }
}
