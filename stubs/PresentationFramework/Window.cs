// Stand-in for WPF's System.Windows.Window and ThemeInfoAttribute (PresentationFramework), for hosts without WPF (Mono): types that
// classes can derive from, so that the classes holding such a window load. No window is ever shown from it.
namespace System.Windows
{
    public class Window
    {
    }
}

namespace System.Windows
{
    /// <summary>Where a WPF assembly keeps its theme dictionaries; named by assembly attributes.</summary>
    public enum ResourceDictionaryLocation
    {
        None,
        SourceAssembly,
        ExternalAssembly,
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ThemeInfoAttribute : Attribute
    {
        public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
        {
            ThemeDictionaryLocation = themeDictionaryLocation;
            GenericDictionaryLocation = genericDictionaryLocation;
        }

        public ResourceDictionaryLocation ThemeDictionaryLocation { get; }

        public ResourceDictionaryLocation GenericDictionaryLocation { get; }
    }
}
