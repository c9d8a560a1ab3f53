/*
 * A checkable tree item that wraps one cable group value. Its text is the enum's string value, and
 * it raises CheckedChanged whenever IsChecked is set.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Studio.Properties;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
    sealed class PueCableGroupWrp : ItemComposite, ICheckable
    {
        public PueCableGroupWrp(PueCableGroupEnum cableGroup, bool isChecked)
        {
            CableGroup = cableGroup;
            Text = EnumManager.GetStringValue(typeof(PueCableGroupEnum), cableGroup);
            // The assignment goes through the property and raises the event. During construction
            // no handler is attached yet.
            IsChecked = isChecked;
        }

        public PueCableGroupEnum CableGroup { set; get; }

        #region ICheckable

        public event EventHandler CheckedChanged;

        private bool _isCheked;

        public bool IsChecked
        {
            get
            {
                return _isCheked;
            }
            set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                _isCheked = value;
                OnCheckedChanged();
            }
        }

        private void OnCheckedChanged()
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, EventArgs.Empty);
            }
        }

        #endregion
      
    }
}
