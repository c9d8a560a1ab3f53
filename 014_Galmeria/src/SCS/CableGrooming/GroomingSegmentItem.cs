/*
 * Wraps one trace segment as a tree node that starts green and is labelled with its trace's name.
 * After grooming, the node shows the fill percentage and takes its colour and category from
 * comparing the fill coefficient with its maximum. The canal and the property-grid image are read
 * from the segment's real trace on each access, so the node keeps no copy of them.
 */
using System;
using System.Windows.Media;
using Galmeria.Acad;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.SCS.CableGrooming
{
    sealed class GroomingSegmentItem : ItemComposite, IPropertyGridImageProvider
    {
        readonly ITraceSegment _segment;

        public GroomingSegmentItem(ITraceSegment segment)
        {
            AcadObject obj = segment.RealTrace;
            // An ScsTrace is labelled with its TraceName; any other trace object is labelled with
            // its TitleName.
            if(obj is ScsTrace) Text = (obj as ScsTrace).TraceName;
            else Text = obj.TitleName;
            _segment = segment;
            TextColor = CwColors.Green;
            IsCategorized = true;
        }

        public override Enum Image { get { return Galmeria.ObjectLib.WireCommon.Images.Trace; } }

        /// <summary>
        /// Looked up on every call; GroomingRootItem.Add uses this canal's Db to pick the parent
        /// node.
        /// </summary>
        public ScsCanal Canal { get { return _segment.RealTrace.GetChild<ScsCanal>(typeof(ScsCanal)); } }

        #region Implementation of IPropertyGridImageProvider

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                var provider = _segment.RealTrace as IPropertyGridImageProvider;
                // Null when the real trace supplies no property-grid image.
                return provider == null ? null : provider.PropertyGridImage;
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath { get { return string.Empty; } }

        public event EventHandler PropertyGridImageChanged;
        private void InvokePropertyGridImageChanged() { if (PropertyGridImageChanged != null) PropertyGridImageChanged(this, EventArgs.Empty); }
        #endregion

        internal GroomingItem DoGrooming()
        {
            var traceSeg = _segment.RealTrace as IScsWireTraceSegment;
            // Segments whose real trace is not a wire trace segment keep their text and colour and
            // yield null.
            if (traceSeg == null) return null;
            GroomingItem item = traceSeg.DoGrooming();
            // A fill equal to the maximum still counts as correct: for example, 40 against a
            // maximum of 40 stays green.
            if (item.FillCoef <= item.MaxFillCoef)
            {
                TextColor = CwColors.Green;
                Category = "Корректное заполнение";
            }
            else
            {
                TextColor = CwColors.Red;
                Category = "Превышение заполнения";
            }
            // Replaces the trace name that the constructor set.
            Text = string.Format("Заполнение участка: [{0}%]", item.FillCoef);
            return item;
        }
    }
}
