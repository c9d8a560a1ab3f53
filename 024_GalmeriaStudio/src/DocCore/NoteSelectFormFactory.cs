/*
 * Supplies note selection forms through INoteSelectFormFactory; each CreateForm call constructs a
 * new NoteSelectForm, so this factory never hands two callers the same form instance.
 */
namespace Galmeria.Studio.DocCore
{
    using System.Windows.Forms;
    using Galmeria.Platform;
    using Galmeria.Studio;
    using Galmeria.Studio.Commands;
    using Galmeria.Studio.Tree;
    using Galmeria.Utils;
    using C = Galmeria;

    /// <summary>
    /// NoteSelectFormFactory
    /// </summary>
    [CwSingletone(Iface = typeof(INoteSelectFormFactory))]
    public class NoteSelectFormFactory : INoteSelectFormFactory
    {
        public INoteSelectForm CreateForm()
        {
            return new NoteSelectForm();
        }
    }
}
