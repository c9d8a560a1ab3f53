/*
 * Contract for an object with a settable Marking string and a read-only IsDoMarking flag.
 */
namespace Galmeria.CAE
{
    public interface ILabeledObject
    {
        string Marking { get; set; }
        bool IsDoMarking { get; }
    }
}
