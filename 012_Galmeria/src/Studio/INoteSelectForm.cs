/*
 * A disposable note picker: add NotePatternItem entries, call ShowForm for a bool result, and read
 * SelectedPatternItem.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.NoteCore;

namespace Galmeria.Studio {
    public interface INoteSelectForm : IDisposable {
        void AddNotes(List<NotePatternItem> notePatternItems);
        NotePatternItem SelectedPatternItem { get; set; }
        bool ShowForm();
    }
}
