/*
 * A disposable mask editor: set its roots with SetRoot or AddRoot and an item filter, call
 * ShowEditor, and read or set Mask.
 */
using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio {
    public interface IDocPatternMaskEditor : IDisposable {
        void SetRoot(IItemComposite composite);
        void AddRoot(IItemComposite composite);
        void ShowEditor();
        string Mask { get; set; }
        Predicate<IItem> Filter { get; set; }
    }
}
