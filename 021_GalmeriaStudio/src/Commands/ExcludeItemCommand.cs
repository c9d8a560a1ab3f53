namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.Core;
    using Galmeria.Studio.Solution;
    using Galmeria.Studio.Tree;
    using Galmeria.Studio.UI.Bars;
    using Kit = Galmeria.Kit;
    using StudioKit = global::Studio.Kit;

    /// <summary>
    /// Команда исключения из проекта
    /// </summary>
    public class ExcludeItemCommand : StudioCommand, ICommand
    {
        /// <summary>
        /// Поддерживается ли команда
        /// </summary>
        public override bool Supported { get { return Studio.Instance.ActiveDocument != null; } }

        /// <summary>
        /// Доступна ли команда для использования
        /// </summary>
        public override bool Enabled { get { return Studio.Instance.ActiveItem != null && Studio.Instance.ActiveItem.Parent != null; } }

        /// <summary>
        /// Выполнение действия для команды
        /// </summary>
        public override void Do()
        {
            // Removes the active item, not necessarily ActiveDocument, which Supported checks; the
            // item must have a parent.
            IItemObject o = Studio.Instance.ActiveItem;

            IPersistent p = o as IPersistent;
            // Persistent items are closed before leaving their parent.
            if (p != null)
                p.Close();

            Studio.Instance.ActiveItem.Parent.Children.Remove(o);
        }
    }
}
