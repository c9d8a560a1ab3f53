/*
 * Declares a read-write Name and a read-write double FirstColumnWidth.
 */
namespace Galmeria.Wpf
{
    public interface IPropertyGridViewCrutch
    {
        string Name { get; set; }

        double FirstColumnWidth { get; set; }
    }
}
