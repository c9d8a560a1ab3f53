/*
 * Base class whose virtual methods do nothing: CreateFile returns an empty string and OpenFile
 * ignores its argument, unless a subclass overrides them.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio;

namespace Galmeria.Data
{
    public class FileEditor
    {
        public virtual string CreateFile(string directory)
        {
            return "";
        }
        public virtual void OpenFile(string fileName)
        {
        }
    }
}
