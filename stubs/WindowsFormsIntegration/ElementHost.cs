// Stand-in for WPF's System.Windows.Forms.Integration.ElementHost (WindowsFormsIntegration), for hosts without
// WPF (Mono): a WinForms control that classes can hold in their fields (it hosts no WPF content), and
// WindowsFormsHost, a type that classes can derive from.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
    }
}

namespace System.Windows.Forms.Integration
{
    /// <summary>The WPF element that hosts a WinForms control; here only a type that classes can derive from.</summary>
    public class WindowsFormsHost
    {
    }
}
