using System.ComponentModel;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// View model of UppForm: whether the Cancel button shows (bound in UppForm.xaml).
    /// </summary>
    internal class UppFormModel : INotifyPropertyChanged
    {
        private bool _showCancelButton = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ShowCancelButton
        {
            get { return _showCancelButton; }
            set
            {
                if (_showCancelButton == value)
                    return;
                _showCancelButton = value;
                OnPropertyChanged("ShowCancelButton");
            }
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// View model of UppFormMulti: how many objects the window edits.
    /// </summary>
    internal class UppFormMultiModel : UppFormModel
    {
        private int _objCount;

        public int ObjCount
        {
            get { return _objCount; }
            set
            {
                if (_objCount == value)
                    return;
                _objCount = value;
                OnPropertyChanged("ObjCount");
            }
        }
    }
}
