using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.DocCore;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Edits a document pattern: its tree on the left, the selected part's properties on the right.
    /// OK checks the pattern and saves it to its file; Cancel closes without saving.
    /// </summary>
    public class PatternEditorForm : DocCoreDialogForm
    {
        private readonly SplitContainer _split = new SplitContainer();
        private readonly TreeControl _tree = new TreeControl();
        private readonly PropertyGridControl _grid = new PropertyGridControl();
        private IPattern _pattern;

        public PatternEditorForm()
        {
            Text = "Шаблон документа";
            ClientSize = new Size(800, 600);
            _split.Dock = DockStyle.Fill;
            _tree.Dock = DockStyle.Fill;
            _grid.Dock = DockStyle.Fill;
            _split.Panel1.Controls.Add(_tree);
            _split.Panel2.Controls.Add(_grid);
            _tree.PropertyGrid = _grid;
            Controls.Add(_split);
            _split.BringToFront();
            _buttons.OK += (s, e) =>
            {
                if (_pattern == null)
                    return;
                _pattern.Check();
                _pattern.Save();
            };
        }

        public DocSchema Schema { get; set; }

        public void SetPattern(IPattern pattern)
        {
            _pattern = pattern;
            _tree.ClearTree();
            _tree.AddRoot(pattern);
            _tree.ExpandRoot();
        }
    }
}
