// Stand-in for WPF's System.Windows.FrameworkElement (PresentationFramework), for hosts without WPF (Mono): the element
// type that the CAD's project service names in its signature (the content of a docked bar), so that Mono can load
// that interface. No element is ever shown from it.
namespace System.Windows
{
    public class FrameworkElement
    {
    }
}
