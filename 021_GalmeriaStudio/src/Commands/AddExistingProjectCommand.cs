namespace Galmeria.Studio.Commands
{
    using System.Collections;
    using System.IO;
    using System.Windows.Forms;
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.Core;
    using Galmeria.Studio.Solution;
    using Galmeria.Studio.Tree;
    using Kit = Galmeria.Kit;
    using StudioKit = global::Studio.Kit;

    /// <summary>
    /// Команда добавления существующего проекта в решение
    /// </summary>
    public class AddExistingProjectCommand : StudioCommand
    {
        /// <summary>
        /// Может ли команда быть выполнена: выделено рабочее пространство,
        /// оно открыто и ещё не содержит проектов.
        /// </summary>
        public override bool Supported
        {
            // Adding is allowed only to an open workspace that has no projects yet.
            get {   return
                    Studio.Instance.ActiveItem is Workspace &&
                    Studio.Instance.Workspace.IsOpened &&
                    Studio.Instance.Workspace.Projects.Count == 0; }
        }

        /// <summary>
        /// Включена ли команда
        /// </summary>
        public override bool Enabled { get { return Supported; } }

        /// <summary>
        /// Добавляет в открытую Solution существующий проект
        /// </summary>
        public override void Do()
        {
            ItemType t = null;
            string path = null;
            ArrayList types = new ArrayList();
            // The workspace type itself is left out, so only real project types appear in the
            // filter.
            foreach (object o in Studio.Instance.PrjTypes)
                if (o != Workspace.WorkspaceType)
                    types.Add(o);

            // Показ стандартного диалога с фильтром по типам проектов
            DialogResult res = OpenFileCommand.ShowOpenFileDialog(
                types, Path.GetDirectoryName(Studio.Instance.Workspace.Path), out t, out path);
            // Cancel leaves the workspace unchanged; the chosen type in t is not used.
            if (res != DialogResult.OK)
                return;

            // Владельцем выступает текущая Solution
            Studio.Instance.Workspace.AddFromFile(path);
        }
    }
}
