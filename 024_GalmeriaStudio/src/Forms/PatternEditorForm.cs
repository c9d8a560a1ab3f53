using System.Drawing;
using Galmeria.Studio.DocCore;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Edits a document pattern: its tree on the left, the selected part's properties on the right.
    /// OK checks the pattern and saves it to its file; Cancel closes without saving.
    /// </summary>
    public class PatternEditorForm : DocCoreTreeGridForm
    {
        private IPattern _pattern;

        public PatternEditorForm()
        {
            Text = "Шаблон документа";
            ClientSize = new Size(800, 600);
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
            ShowRoot(pattern);
        }
    }
}
