/*
 * Settable progress value and message, observable through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Galmeria.RbimExchange.Import.ProgressWindow
{
    public interface IProgressBar : INotifyPropertyChanged
    {

        int Value { get; set; }
        string Message { get; set; }
    }
}
