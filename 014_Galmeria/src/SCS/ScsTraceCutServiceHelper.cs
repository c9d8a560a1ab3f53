/*
 * Creates and loads a net on construction, then reads trace cut notes and cuts from its nodes and
 * adds new cuts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;

namespace Galmeria.SCS
{
    public class ScsTraceCutServiceHelper
    {
        private readonly AcadNet _net;

        public ScsTraceCutServiceHelper()
        {
            _net = AcadNet.NewNet();
            _net.Load();
        }

        public IEnumerable<ScsTraceCutNote> CutNotes
        {
            get
            {
                var notes = _net.Nodes.OfType<ScsTraceCutNote>().Select(node => node).ToList();
                // Notes are sorted by their own comparison. Each read builds a new list from the
                // current nodes.
                notes.Sort();
                return notes;
            }
        }

        public List<ScsTraceCut> Cuts
        {
            get
            {
                return _net.Nodes.OfType<ScsTraceCut>().Select(node => node).ToList();
            }
        }

        public void AddCut(ScsTraceCut cut)
        {
            // A null cut is ignored. Any other cut is added to the loaded net.
            if (cut == null) return;
            _net.AddNetNode(cut);
        }
    }
}
