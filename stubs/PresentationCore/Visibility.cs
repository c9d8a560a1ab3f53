// Stand-in for WPF's System.Windows.Visibility (PresentationCore), for hosts without WPF (Mono): the value
// that 014's room contours name in their interfaces (whether a calculation picture shows), so that Mono can
// build those classes.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed,
    }
}
