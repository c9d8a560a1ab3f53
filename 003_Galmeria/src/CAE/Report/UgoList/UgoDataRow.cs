/*
 * One register row: the object to draw, its title, note text, trace flag and custom data provider.
 */
namespace Galmeria.CAE.Report.UgoList
{
    public sealed class UgoDataRow
    {
        public object UgoObject { get; set; }

        public string UgoNote { get; set; }

        public string Description { get; set; }

        public bool IsTrace { get; set; }

        public IUgoListCustomDataProvider CustomProvider { get; set; }
    }
}
