// Stand-in for WPF's System.Windows.Media.ImageSource (PresentationCore), for hosts without WPF (Mono):
// a picture type that classes can name in their signatures. No picture is ever made from it.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
        public abstract double Width { get; }

        public abstract double Height { get; }
    }
}
