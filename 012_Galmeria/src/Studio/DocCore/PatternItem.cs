using System.Collections.Generic;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Base of the document pattern items (the pattern, its groups, tables and columns). An
    /// invalid item is drawn red; a change of validity makes the parent item run its checks again,
    /// so the state travels up to the pattern.
    /// </summary>
    public class PatternItem : ItemComposite
    {
        private bool _isPatternValid = true;

        public bool IsPatternValid
        {
            get { return _isPatternValid; }
            set
            {
                if (_isPatternValid == value)
                    return;
                _isPatternValid = value;
                TextColor = _isPatternValid ? GalvaRio.Utils.SystemColors.ControlTextBrushColor : CwColors.Red;
                PatternItem parent = Parent as PatternItem;
                if (parent != null)
                    parent.DoChecking();
            }
        }

        /// <summary>
        /// Validates the item's own settings (masks, column names) and sets IsPatternValid; run
        /// after loading, when the setters skipped their checks. Here: valid when every child
        /// pattern item is.
        /// </summary>
        public virtual void DoChecking()
        {
            bool isValid = true;
            foreach (IItem item in Children)
            {
                PatternItem child = item as PatternItem;
                if (child != null && !child.IsPatternValid)
                    isValid = false;
            }
            IsPatternValid = isValid;
        }

        /// <summary>
        /// The counters this item can use: its own, then those of the enclosing items.
        /// </summary>
        public List<PatternCounterItem> GetCounters()
        {
            List<PatternCounterItem> counters = new List<PatternCounterItem>();
            foreach (IItem item in Children)
            {
                PatternCounterItem counter = item as PatternCounterItem;
                if (counter != null)
                    counters.Add(counter);
            }
            PatternItem parent = Parent as PatternItem;
            if (parent != null)
                counters.AddRange(parent.GetCounters());
            return counters;
        }

        /// <summary>
        /// The counter reference named in a mask: "[N]" reads counter N, "[N+]" advances it; null
        /// when no counter in reach has that name.
        /// </summary>
        public PatternCounterItem.CounterItem.CounterValueItem GetCounter(string name)
        {
            foreach (PatternCounterItem counter in GetCounters())
            {
                if (counter.Counter.Value.Name == name)
                    return counter.Counter.Value;
                if (counter.Counter.Increment.Name == name)
                    return counter.Counter.Increment;
            }
            return null;
        }
    }
}
