// Stand-in for WPF's interop hosts (WindowsFormsIntegration) for hosts without WPF (Mono): the two host types, so
// that classes holding or deriving from them load. They host nothing: no WPF content can be shown without WPF.
namespace System.Windows.Forms.Integration
{
    /// <summary>A WinForms control that would host WPF content.</summary>
    public class ElementHost : Control
    {
    }

    /// <summary>A WPF element that would host a WinForms control.</summary>
    public class WindowsFormsHost
    {
    }
}
