/*
 * Tree node that presents an AcadObject trace: its text and icon come from the trace, which is
 * also exposed as a sub-property. The property-grid image members forward to the trace when it
 * implements IPropertyGridImageProvider and return null otherwise.
 */
using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using System;
using System.Windows.Media;

namespace Galmeria.SCS
{
    public class ScsCanalTraceItem<T> : Galmeria.Studio.Tree.ItemComposite, IPropertyGridImageProvider 
        where T:AcadObject   
    {
        #region IPropertyGridImageProvider Members

        /// <summary>
        /// Set by the constructor; the Text and Image getters dereference it directly, so a trace
        /// must be supplied.
        /// </summary>
        private T _trace = null;

        public ScsCanalTraceItem(T trace)
        {
            _trace = trace;
        }

        public override string Text
        {
            get
            {
                return _trace.TitleName;
            }
        }

        [SubProperty]
        public T TracePrp
        {
            get
            {
                return _trace;
            }
        }

        public override Enum Image
        {
            get
            {
                return _trace.Image;
            }
        }

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                IPropertyGridImageProvider prpGridImageProvider = _trace as IPropertyGridImageProvider;
                if (prpGridImageProvider == null)
                    return null;
                return prpGridImageProvider.PropertyGridImage;
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get
            {
                IPropertyGridImageProvider prpGridImageProvider = _trace as IPropertyGridImageProvider;
                if (prpGridImageProvider == null)
                    return null;
                return prpGridImageProvider.PropertyGridImagePath;
            }
        }

        /// <summary>
        /// Raised through InvokePropertyGridImageChanged, which skips the call when nothing is
        /// subscribed.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
