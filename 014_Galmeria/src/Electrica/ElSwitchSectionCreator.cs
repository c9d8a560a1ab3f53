/*
 * Builds a switch section and attaches three newly created children to it, in this order:
 * ElFiderSlave, ScsCableOut and ScsCableSlave.
 */
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Utils;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Создание секционных переключателей
    /// </summary>
    public class ElSwitchSectionCreator
    {
        /// <summary>
        /// Each part is created by DoCreator from its type and cast with as; the section is
        /// returned with its children already added.
        /// </summary>
        public static ElSwitchSection CreateSwitchSection()
        {
            var section = ToolwareModule.DoCreator.Create(typeof(ElSwitchSection)) as ElSwitchSection;

            var master = ToolwareModule.DoCreator.Create(typeof (ElFiderSlave)) as ElFiderSlave;
            section.AddChild(master);

            var cableOut = ToolwareModule.DoCreator.Create(typeof(ScsCableOut)) as ScsCableOut;
            section.AddChild(cableOut);

            var cableSlave = ToolwareModule.DoCreator.Create(typeof(ScsCableSlave)) as ScsCableSlave;
            section.AddChild(cableSlave);

            return section;
        }
    }
}
