/*
 * Supplies step counts and step sizes along X and Y.
 */
namespace Galmeria.Electrica
{
    public interface IDotFieldSettings
    {
        int NStepX { get; }
        int NStepY { get; }
        double StepX { get; }
        double StepY { get; }
    }
}
