/*
 * Contract with a single parameterless Update method.
 */
namespace Galmeria.CAE
{
    public interface IReportUpdater
    {
        void Update();
    }
}
