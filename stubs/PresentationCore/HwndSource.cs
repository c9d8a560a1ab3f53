// Stand-in for WPF's System.Windows.Interop.HwndSource (PresentationCore), for hosts without WPF (Mono): the window
// source that the CAD's project service names in its signature (a docked bar hosting WPF content), so that Mono can
// load that interface. No window is ever made from it.
namespace System.Windows.Interop
{
    public class HwndSource : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
